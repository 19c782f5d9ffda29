/*
 * Given one exact identifier as first argument, reads the installed instance names from the local
 * machine registry and writes them comma-joined to mssqlreg.txt beside the executable; otherwise
 * does nothing.
 */
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace mssqlreg
{
    class Program
    {
        static void Main(string[] args)
        {
            if ( args.Length > 0 && args[0] == "{FB5EC7E8-E586-43BC-8649-8A5D05869FBF}")
            {
                string instances = "";


                string[] insts=null;  

                // A missing key (key null) or a non-array value throws here; the empty catch
                // leaves insts null, so no file is written.
                try
                {
                    Microsoft.Win32.RegistryKey key;
                    key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server");

                    insts = (string[])key.GetValue("InstalledInstances");
                }
                catch 
                { }

                if (insts != null)
                {

                    if (insts.Length > 0)
                        foreach (string element in insts)
                        {
                            // The first name starts the list and later ones get a leading comma,
                            // so A and B give "A,B".
                            if (instances == "")
                            {
                                instances = element;
                            }
                            else
                            {
                                instances = instances + (","+element);
                            }

                        }
        
                    // An empty array still reaches here and writes an empty line.
                    TextWriter tw = new StreamWriter(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) +  @"\mssqlreg.txt" );
                    tw.WriteLine(instances);
                    tw.Close(); 
               }
            }

        }
    }
}
