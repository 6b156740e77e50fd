// Sample ADK application for SRM to read: two public classes and one non-public class carry
// the ADK's license application attribute; SRM lists only the public ones. One more class
// depends on SampleLibrary.
using Zalrotor.Scope.ADK.Support;

namespace SampleApp
{
    [ADKLicenseApplication(OptionName = "SPA", OptionNumber = 101, Nomenclature = "Spectrum Analysis",
        MenuName = "Spectrum", WorkProductName = "SpectrumApp", ComponentName = "SpectrumComponent")]
    public class SpectrumApplication
    {
    }

    [ADKLicenseApplication(OptionName = "JTA", OptionNumber = 202, Nomenclature = "Jitter Analysis",
        MenuName = "Jitter", WorkProductName = "JitterApp", ComponentName = "JitterComponent")]
    public class JitterApplication
    {
    }

    [ADKLicenseApplication(OptionName = "HID", OptionNumber = 303, Nomenclature = "Hidden Analysis",
        MenuName = "Hidden", WorkProductName = "HiddenApp", ComponentName = "HiddenComponent")]
    internal class HiddenApplication
    {
    }

    // Derives from a class of SampleLibrary, so it cannot load where that library is missing.
    public class ExtendedAnalysis : SampleLibrary.Analysis
    {
    }
}
