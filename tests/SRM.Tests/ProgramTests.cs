/*
 * Runs the built SRM as a separate dotnet process against libraries copied into a fresh temporary
 * folder, then checks what it prints and the SRM.XML manifest it writes beside the library. RunSRM
 * starts the process and returns its standard output. NewFolder gives each test its own folder, so
 * a manifest from one run never shows up in another. The tests cover wrong argument counts,
 * manifest contents for a sample with public and non-public attributed classes, a library with no
 * attributed class, and paths that cannot be loaded.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace SRM.Tests
{
    public class ProgramTests
    {
        // SRM.dll, SampleApp.dll and the ADK stand-in are copied beside this test assembly by
        // the project references.
        private static readonly string BuildDirectory = AppContext.BaseDirectory;

        // Runs the built SRM as a user does, with no console input, and returns what it printed.
        private static string RunSRM(params string[] args)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("dotnet");
            startInfo.ArgumentList.Add(Path.Combine(BuildDirectory, "SRM.dll"));
            foreach (string arg in args)
            {
                startInfo.ArgumentList.Add(arg);
            }
            startInfo.RedirectStandardInput = true;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            using (Process process = Process.Start(startInfo))
            {
                // Closing input at once means any console read in SRM meets end of input, so the
                // run does not wait for a keypress.
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                process.StandardError.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        // Each test gets its own folder, as SRM.XML lands beside the library.
        private static string NewFolder(params string[] libraries)
        {
            // The "N" format gives a hyphen-free GUID, so every call makes a distinct folder under
            // a shared SRM.Tests directory in the temp path.
            string folder = Path.Combine(Path.GetTempPath(), "SRM.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (string library in libraries)
            {
                File.Copy(Path.Combine(BuildDirectory, library), Path.Combine(folder, library));
            }
            return folder;
        }

        [Fact]
        public void WrongArgumentCountPrintsUsageAndEchoesArguments()
        {
            string none = RunSRM();
            // With no arguments the echoed list is empty, so the two quote lines that enclose it
            // come one right after the other.
            Assert.Equal("Usage \r\nSRM <library path>\nArguments received\"\n\"\n", none.Replace(Environment.NewLine, "\n"));

            string two = RunSRM("first", "second");
            // Only the end is checked; each argument is echoed on its own line between the quote
            // lines.
            Assert.EndsWith("Arguments received\"\nfirst\nsecond\n\"\n", two.Replace(Environment.NewLine, "\n"));
        }

        [Fact]
        public void ManifestHoldsOneWorkProductPerPublicAttributedClass()
        {
            // SampleLibrary.dll is left out, so the sample's ExtendedAnalysis fails to load while
            // its attributed classes are still read.
            string folder = NewFolder("SampleApp.dll", "Zalrotor.Scope.ADK.Support.dll");
            string library = Path.Combine(folder, "SampleApp.dll");

            string output = RunSRM(library);

            Assert.StartsWith("Loading assembly from " + library, output);
            XElement[] workproducts = XDocument.Load(Path.Combine(folder, "SRM.XML")).Root.Elements("WORKPRODUCT").ToArray();
            // The expected order follows declaration order in SampleApp. HiddenApplication is
            // internal, so it is left out, and ExtendedAnalysis failing to load does not stop the
            // other classes from being read.
            Assert.Equal(new[] { "SpectrumApp", "JitterApp" }, workproducts.Select(w => (string)w.Element("NAME")));
            XElement jitter = workproducts[1];
            Assert.Equal("2.3.1.0", (string)jitter.Element("VERSION"));
            Assert.Equal("ADKAPP", (string)jitter.Element("TYPE"));
            XElement component = jitter.Element("COMPONENT");
            Assert.Equal("JitterComponent", (string)component.Element("NAME"));
            Assert.Equal("2.3.1.0", (string)component.Element("VER"));
            XElement option = component.Element("OPTION");
            Assert.Equal("JTA", (string)option.Element("NAME"));
            Assert.Equal(202, (int)option.Element("APPNUMBER"));
            Assert.Equal("Jitter Analysis", (string)option.Element("NOMENCLATURE"));
            XElement menuEntry = option.Element("MENUENTRY");
            // PRODUCT and MENU are fixed values that no attribute supplies. MENUNAME comes from
            // MenuName, and TARGET is the full path passed on the command line.
            Assert.Equal("Sample Analyzer", (string)menuEntry.Element("PRODUCT"));
            Assert.Equal("Analyze", (string)menuEntry.Element("MENU"));
            Assert.Equal("Jitter", (string)menuEntry.Element("MENUNAME"));
            Assert.Equal(library, (string)menuEntry.Element("TARGET"));
        }

        [Fact]
        public void LibraryWithoutAttributedClassGetsNoManifest()
        {
            // The ADK support library is itself the target; since it holds no attributed class, no
            // manifest may appear.
            string folder = NewFolder("Zalrotor.Scope.ADK.Support.dll");

            RunSRM(Path.Combine(folder, "Zalrotor.Scope.ADK.Support.dll"));

            Assert.False(File.Exists(Path.Combine(folder, "SRM.XML")));
        }

        [Fact]
        public void UnloadablePathsPrintTheirMessage()
        {
            string folder = NewFolder();
            string missing = Path.Combine(folder, "Missing.dll");
            string notAssembly = Path.Combine(folder, "NotAssembly.dll");
            File.WriteAllText(notAssembly, "not an assembly");

            // An empty argument, a file that does not exist and a file that is not an assembly
            // each give their own message.
            Assert.Contains("The assembly path is an empty string.", RunSRM(""));
            Assert.Contains("The path \"" + missing + "\" is an empty string or does not exist.", RunSRM(missing));
            Assert.Contains("Unable to load or Invalid assembly at " + notAssembly, RunSRM(notAssembly));
            Assert.False(File.Exists(Path.Combine(folder, "SRM.XML")));
        }
    }
}
