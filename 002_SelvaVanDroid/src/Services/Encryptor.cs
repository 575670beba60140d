/*
 * Class-level attribute holding the Android build version codes given at construction.
 */
using System;
using Android.OS;

namespace SelvaVan.Droid.Services
{
    [AttributeUsage(AttributeTargets.Class)]
    public class Encryptor : Attribute
    {
        public readonly BuildVersionCodes[] Versions;

        public Encryptor(params BuildVersionCodes[] versions)
        {
            Versions = versions;
        }
    }
}
