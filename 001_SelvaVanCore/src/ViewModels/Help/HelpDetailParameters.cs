/*
 * Bundles a help question with a section string into one object whose two public fields the
 * constructor fills.
 */
using SelvaVan.Core.Models.API.Help;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace SelvaVan.Core.ViewModels.Help
{
    public class HelpDetailParameters
    {
        public HelpQuestion Question;
        public string Section;

        public HelpDetailParameters(HelpQuestion question, string section)
        {
            Question = question;
            Section = section;
        }
    }
}
