// A library the sample ADK application depends on. Left out beside the sample, the sample's
// ExtendedAnalysis fails to load while its other classes still can.
namespace SampleLibrary
{
    public class Analysis
    {
    }
}
