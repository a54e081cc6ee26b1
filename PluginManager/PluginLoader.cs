using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using FieldCommon;

namespace PluginManager
{
    /// <summary>
    /// Finds plugin classes in the Plugins folder beside this assembly and creates one instance of
    /// each.
    /// </summary>
    public class PluginLoader
    {
        private string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Belrovel Software\\Belrovel Project Analyzer";
        private string lastError;
        private List<IFieldProvider> providerCache;

        public string LastError
        {
            get { return lastError; }
            set { lastError = value; }
        }
        
        private string GetPluginLocation()
        {
            // CodeBase is a file URI; LocalPath turns it into a normal path.
            string location = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
            return Path.Combine(location, "Plugins");
        }

        /// <summary>
        /// Every DLL is tried on its own: a failure is logged to PluginLoader.log and the scan
        /// moves on to the next file. Only the general catch sets LastError, so it keeps the last
        /// such failure.
        /// </summary>
        public List<T> GetPluginList<T>(Type Interface)
        {            
            List<string> dllFileNames = new List<string>();
            List<T> objects = new List<T>();
            string logPath = Path.Combine(appDataFolder, "PluginLoader.log");
            lastError = "";

            dllFileNames.AddRange(Directory.GetFiles(GetPluginLocation(), "*.dll"));
            
            foreach (string dll in dllFileNames)
            {
                try
                {
                    AssemblyName an = AssemblyName.GetAssemblyName(dll);                    
                    Assembly assembly = Assembly.Load(an);                    
                    Type[] types = assembly.GetTypes();
                    foreach (Type type in types)
                    {
                        // Matches by the interface's full name. Abstract types are skipped because
                        // they cannot be created.
                        if (!type.IsAbstract && type.GetInterface(Interface.FullName) != null)
                        {
                            File.AppendAllText(logPath, "Found type " + Interface.FullName + Environment.NewLine);
                            // Needs a public parameterless constructor. Without one, or when the
                            // type is not a T, the exception skips the rest of this DLL's types.
                            var obj = Activator.CreateInstance(type);
                            objects.Add((T)obj);
                        }
                    }
                }
                catch (ReflectionTypeLoadException rlex)
                {
                    StringBuilder logData = new StringBuilder();
                    logData.AppendLine("Message:");
                    logData.AppendLine(rlex.Message);
                    logData.AppendLine("Loader Exceptions:");
                    for (int i = 0; i < rlex.LoaderExceptions.Length; i++)
                    {
                        logData.AppendLine(rlex.LoaderExceptions[i].Message);
                    }                
                    File.AppendAllText(logPath, logData.ToString());
                }
                catch (BadImageFormatException bex)
                {
                    File.AppendAllText(logPath, bex.StackTrace);
                    File.AppendAllText(logPath, bex.Message);
                }
                catch (Exception ex)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("Message:");
                    sb.AppendLine(ex.Message);
                    if (ex.StackTrace != null)
                        sb.AppendLine(ex.StackTrace);

                    if (ex.InnerException != null)
                    {
                        sb.AppendLine(ex.InnerException.Message);
                        if (ex.InnerException.StackTrace != null)
                            sb.AppendLine(ex.InnerException.StackTrace);
                    }

                    lastError = sb.ToString();
                    File.AppendAllText(logPath, lastError);
                }
            }

            return objects;
        }

        public IFieldProvider LoadProviderPlugin(string id)
        {
            IFieldProvider provider = null;
            lastError = "";
            // An empty cache counts as not loaded, so the folder is scanned again on the next
            // call.
            if (this.providerCache == null || providerCache.Count == 0)
            {
                this.providerCache = this.GetPluginList<IFieldProvider>(typeof(IFieldProvider));                                
            }

            if(this.providerCache != null)
            {
                foreach(IFieldProvider item in this.providerCache)
                {
                    // The first provider with a matching id wins; returns null when none matches.
                    if(item.Id() == id)
                    {
                        provider = item;
                        break;
                    }
                }
            }

            return provider;
        }
    }
}
