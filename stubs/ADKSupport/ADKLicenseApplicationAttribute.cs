// Stand-in for the ADK support library's ADKLicenseApplicationAttribute, which is the maker's
// and can't be had. Written from SRM's Program.cs alone: it holds the six properties SRM reads.
using System;

namespace Zalrotor.Scope.ADK.Support
{
    public class ADKLicenseApplicationAttribute : Attribute
    {
        public string OptionName { get; set; }
        public int OptionNumber { get; set; }
        public string Nomenclature { get; set; }
        public string MenuName { get; set; }
        public string WorkProductName { get; set; }
        public string ComponentName { get; set; }
    }
}
