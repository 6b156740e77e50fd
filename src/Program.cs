/*
 * Command-line tool that reads one assembly path, loads that assembly through reflection and
 * builds a release manifest from custom attributes found on its public classes. Main checks that
 * exactly one argument was given, then calls GenerateSRM and reports the load errors it expects.
 * GenerateSRM finds the attribute by its full type name and reads its values through reflection by
 * property name, producing one workproduct per matching attribute instance. If at least one is
 * found, the list is wrapped in a ZalrotorSoftwareReleaseManifest and Serialize writes it as XML
 * to SRM.XML in the assembly's directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;

namespace SRM
{
    class Program
    {
        static void Main(string[] args)
        {
            // Fetches the first Argument as Assembly Path
            // If nothing specified prompts for specification
            if (args.Length != 1) //if not 1 entry
            {
                // With zero or several arguments nothing is generated; usage is printed and the
                // received arguments are echoed between quote lines.
                DisplayDefaultMsg();
                // Displays Arguments Received
                Console.WriteLine("Arguments received\"");
                foreach (string arg in args)
                {
                    Console.WriteLine(arg);
                }
                Console.WriteLine("\"");
            }
            else
            {
                string AssemblyFilePath = args[0];
                // Only these three exception types are handled here; any other exception from
                // GenerateSRM propagates out of Main.
                try
                {
                    GenerateSRM(AssemblyFilePath);
                }
                catch (ArgumentException e)
                {
                    Console.WriteLine("The assembly path is an empty string.");
                    Console.WriteLine(e.Message);
                    // Waits for a key so the error text stays visible before the process ends.
                    Console.ReadKey();
                }
                catch (FileNotFoundException e)
                {
                    Console.WriteLine("The path \"{0}\" is an empty string or does not exist.", AssemblyFilePath);
                    Console.WriteLine(e.Message);
                    Console.ReadKey();
                }
                catch (BadImageFormatException e)
                {
                    Console.WriteLine("Unable to load or Invalid assembly at {0}", AssemblyFilePath);
                    Console.WriteLine(e.Message);
                    Console.ReadKey();
                }
            }
       }
        // Generates SRM from Assembly at the specified path
        private static void GenerateSRM(string AssemblyFilePath)
        {
            Console.WriteLine("Loading assembly from {0}", AssemblyFilePath);
            // Loads the assembly
            Assembly ADKAssembly = System.Reflection.Assembly.LoadFrom(AssemblyFilePath);
            // Fetches the product Name Attribute
            object[] attribs = ADKAssembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
            // Stays null when the assembly has no AssemblyProductAttribute, which later leaves the
            // PRODUCT field of every menu entry null.
            AssemblyProductAttribute attrib = null;
            if (attribs.Length > 0)
                attrib = attribs[0] as AssemblyProductAttribute;

            // Gets one workproduct per matching attribute instance found during the type scan
            // below.
            List<workproduct> menuenteries = new List<workproduct>();

            // Access Property for each attribute
            // Generates the SRM File with Product Name
            
            #region SRM_INFORMATION
            // Information of SRM
            AssemblyProductAttribute attrSRM = (AssemblyProductAttribute) Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyProductAttribute));
            AssemblyVersionAttribute attrVersionSRM = (AssemblyVersionAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyVersionAttribute));
            #endregion SRM_INFORMATION

            #region ADD_ADK_WORKPRODUCTS
            Assembly larserAssembly = System.Reflection.Assembly.LoadFrom(AssemblyFilePath);
            if (larserAssembly != null)
            {
                // GetTypes throws ReflectionTypeLoadException if any type cannot load; the types
                // that did load are then scanned and the rest, left null, are skipped.
                Type[] asmbTypes;
                try
                {
                    asmbTypes = larserAssembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    asmbTypes = e.Types.Where(t => t != null).ToArray();
                }
                foreach (Type asmbType in asmbTypes)
                {
                    // IsPublic is false for nested types, so only public top-level classes are
                    // scanned.
                    if (asmbType.IsClass && asmbType.IsPublic)
                    {
                        // Passing false excludes attributes inherited from base classes.
                        Object[] attribUTInfoArr = asmbType.GetCustomAttributes(false);

                        if (attribUTInfoArr.Length > 0)
                        {
                            foreach (object attribUTInfo in attribUTInfoArr)
                            {
                                // The attribute is matched by its full name string rather than by
                                // type, so this tool needs no reference to the assembly that
                                // defines it.
                                if (attribUTInfo.GetType().FullName == "Zalrotor.Scope.ADK.Support.ADKLicenseApplicationAttribute")
                                {
                                    workproduct ADKWorkproduct = new workproduct();
                                    // Each value is read by property name; "as string" gives null
                                    // for a non-string value, and a missing property makes
                                    // GetProperty return null, so GetValue then throws
                                    // NullReferenceException.
                                    ADKWorkproduct.COMPONENT.OPTION.NAME = attribUTInfo.GetType().GetProperty("OptionName").GetValue(attribUTInfo,null) as string;
                                    ADKWorkproduct.COMPONENT.OPTION.NOMENCLATURE = attribUTInfo.GetType().GetProperty("Nomenclature").GetValue(attribUTInfo,null) as string;
                                    // Replaces the MenuEntry that the option constructor already
                                    // created.
                                    ADKWorkproduct.COMPONENT.OPTION.MENUENTRY = new MenuEntry();
                                    ADKWorkproduct.COMPONENT.OPTION.MENUENTRY.MENU = "Analyze" ;
                                    ADKWorkproduct.COMPONENT.OPTION.MENUENTRY.MENUNAME = attribUTInfo.GetType().GetProperty("MenuName").GetValue(attribUTInfo, null) as string;
                                    ADKWorkproduct.COMPONENT.OPTION.MENUENTRY.PRODUCT = attrib != null ? attrib.Product : null;
                                    ADKWorkproduct.COMPONENT.OPTION.MENUENTRY.TARGET = AssemblyFilePath;
                                    // The cast unboxes the value, so it throws if OptionNumber is
                                    // null or not a boxed int.
                                    ADKWorkproduct.COMPONENT.OPTION.APPNUMBER = (int)attribUTInfo.GetType().GetProperty("OptionNumber").GetValue(attribUTInfo, null);
                                    ADKWorkproduct.NAME = attribUTInfo.GetType().GetProperty("WorkProductName").GetValue(attribUTInfo, null) as string;
                                    ADKWorkproduct.TYPE = "ADKAPP";
                                    ADKWorkproduct.VERSION = ADKAssembly.GetName().Version.ToString();
                                    ADKWorkproduct.COMPONENT.NAME = attribUTInfo.GetType().GetProperty("ComponentName").GetValue(attribUTInfo, null) as string;
                                    ADKWorkproduct.COMPONENT.VER = ADKAssembly.GetName().Version.ToString();
                                    menuenteries.Add(ADKWorkproduct);
                                }
                            }
                        }
                    }
                }
            }
            #endregion  ADD_ADK_WORKPRODUCTS

            //Generate XML only if menu entry can be generated
            if (menuenteries.Count > 0)
            {
                // When no attribute matched, nothing is written and any existing SRM.XML is left
                // as it is.
                ZalrotorSoftwareReleaseManifest workproductManifest = new ZalrotorSoftwareReleaseManifest();

                // Assigns all of the ADK workproduct objects to WORKPRODUCT Array
                workproductManifest.WORKPRODUCT = menuenteries.ToArray();
                // Sets file Name to be SRM.xml as Required
                string writeFilePath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(AssemblyFilePath)), "SRM.XML");
                Serialize(workproductManifest, writeFilePath);
            }
        }

        /// <summary>
        /// The serializer is built from the object's runtime type. The StreamWriter creates or
        /// overwrites the file, and the finally block closes it even if serialization throws.
        /// </summary>
        private static void Serialize(ZalrotorSoftwareReleaseManifest SerializeObj, string XMLFilePath)
        // Serialize Objects into XML Over Here
        {
            XmlSerializer serializer = new XmlSerializer(SerializeObj.GetType());
            TextWriter textWriter = new StreamWriter(XMLFilePath);
            try
            {
                //Serialize ZalrotorSoftwareReleaseManifest's Instance
                serializer.Serialize(textWriter, SerializeObj);
            }
            finally
            {
                //close the textWriter
                textWriter.Close();
            }
        }
        /// <summary>
        /// For the default domain FriendlyName is usually the executable's file name, so the usage
        /// line shows the actual program name.
        /// </summary>
        private static void DisplayDefaultMsg()
        // Displays Default Message
        {
            Console.WriteLine("Usage \r\n" + AppDomain.CurrentDomain.FriendlyName + " <library path>");
            
        }
    }
}
