/*
 * Check image side: Front is 1, Back is 2, and NotSet is the default 0.
 */
namespace SelvaVan.Core.Models.API.CheckImage
{
    public enum ImageSide
    {
        NotSet = 0,
        Front = 1,
        Back = 2
    }
}
