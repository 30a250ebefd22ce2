/*
 * Saves a BBDataSet to a file and loads it back with BinaryFormatter, wrapped in a RepositoryInfo
 * that also carries a local timestamp and a version string. ExportToBinary builds the wrapper
 * through GetRepositoryInfo and writes it. ImportFromBinary reads it back through
 * RepositoryBinder, which resolves only the types listed in RepositoryTypes. AssemblyNameBinder
 * and TypeMappingBinder are other SerializationBinder choices. The first resolves a type by simple
 * assembly name among the loaded assemblies; the second redirects type names through a list of
 * mappings that must be added before the formatter uses it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using BlackBox4Library;

internal sealed class BinarySerialization
{
    private static RepositoryInfo GetRepositoryInfo(ref BBDataSet data, string productVersion)
    {
        RepositoryInfo repositoryInfo = new RepositoryInfo();
        repositoryInfo.Data = data;
        // Binary remoting format makes the DataSet write its tables in binary form instead of XML
        // when the formatter serializes it.
        repositoryInfo.Data.RemotingFormat = SerializationFormat.Binary;
        // DateTime.Now is local machine time, not UTC.
        repositoryInfo.Timestamp = DateTime.Now;
        repositoryInfo.Version = productVersion;

        return repositoryInfo;
    }

    public static void ExportToBinary(ref BBDataSet data, string productVersion, string fullFileName)
    {
        RepositoryInfo repositoryInfo = GetRepositoryInfo(ref data, productVersion);
        // FileMode.Create overwrites any existing file of that name. The using block closes the
        // stream even when Serialize throws, and that can leave a partly written file.
        using (FileStream fs = new FileStream(fullFileName, FileMode.Create))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(fs, repositoryInfo);
        }
    }

    public static RepositoryInfo ImportFromBinary(string fullFileName)
    {
        FileStream fs = null;
        RepositoryInfo repositoryInfo = new RepositoryInfo();
        try
        {
            // FileShare.Read lets other readers open the file while it is being read, but it keeps
            // writers out.
            fs = new FileStream(fullFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            BinaryFormatter bf = new BinaryFormatter();
            // The binder must be set before Deserialize runs, because every type name in the
            // stream is resolved through it.
            bf.Binder = new RepositoryBinder();
            // There is no catch here. A malformed file or a refused type throws out of this method
            // after the finally block has closed the stream.
            repositoryInfo = (RepositoryInfo)bf.Deserialize(fs);               
        }
        finally
        {
            if (fs != null)
            {
                fs.Close();
                fs.Dispose();
            }
        }
        return repositoryInfo;
    }

    // The types a repository file holds: the DataSet writes its rows in these collections. Any
    // other type in the file is refused before it is built.
    private static readonly Type[] RepositoryTypes = { typeof(RepositoryInfo), typeof(BBDataSet), typeof(ArrayList), typeof(BitArray), typeof(Hashtable), typeof(PropertyCollection), typeof(SerializationFormat), typeof(Version) };

    public class RepositoryBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            foreach (Type t in RepositoryTypes)
            {
                // A match needs the exact full type name and the same simple assembly name, which
                // is the part before the first comma. Version, culture and key token written in
                // the stream are therefore ignored.
                if (t.FullName == typeName && t.Assembly.GetName().Name == assemblyName.Split(',')[0])
                {
                    return t;
                }
            }
            throw new SerializationException("Type not allowed in a repository file: " + typeName);
        }
    }

    public class AssemblyNameBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type result = null;
            string simpleAssemblyName = assemblyName.Split(',')[0];
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                // The first loaded assembly with that simple name is used, even when several
                // versions are loaded. GetType returns null if the type is not in that assembly.
                if (simpleAssemblyName == a.FullName.Split(',')[0])
                {
                    result = a.GetType(typeName);
                    break;
                }
            }
            return result;
        }
    }

    public class TypeMappingBinder : SerializationBinder
    {
        List<TypeMapping> TypeMappings;

        public TypeMappingBinder()
        {
            TypeMappings = new List<TypeMapping>();
        }

        /// <summary>
        /// Mappings are tried in the order they were added.
        /// </summary>
        public void AddTypeMapping(string oldAssemblyName, string oldTypeName, string newAssemblyName, string newTypeName)
        {
            TypeMappings.Add(new TypeMapping() { OldAssemblyName = oldAssemblyName, OldTypeName = oldTypeName, NewAssemblyName= newAssemblyName, NewTypeName=newTypeName});
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            string newAssemblyName = null;
            string newTypeName = null;

            bool found = false;
            foreach (TypeMapping tm in TypeMappings)
            {
                // Matching is a substring test on the type name alone. The first mapping whose old
                // name appears anywhere in typeName wins, including inside a generic argument.
                if (typeName.Contains(tm.OldTypeName))
                {
                    newAssemblyName = tm.NewAssemblyName;
                    newTypeName = tm.NewTypeName;
                    found = true;
                    break;
                }
            }

            if (found)
            {
                bool isList = false;
                // A name containing List`1 is rebuilt as a list of the new type. For example, a
                // mapping to New.Item in NewAsm turns a stream list of the old item into
                // System.Collections.Generic.List`1[[New.Item, NewAsm]].
                if (typeName.Contains("List`1"))
                {
                    isList = true;
                }

                if (isList)
                {
                    return Type.GetType(string.Format("System.Collections.Generic.List`1[[{0}, {1}]]", newTypeName, newAssemblyName));
                }
                else
                {
                    // Type.GetType returns null when this assembly-qualified name cannot be
                    // resolved. Unmapped names below also return null.
                    return Type.GetType(string.Format("{0}, {1}", newTypeName, newAssemblyName));
                }
                
            }
            else
            {
                return null;
            }
        }

        internal class TypeMapping
        {
            public string OldAssemblyName { get; set; }
            public string OldTypeName { get; set; }
            public string NewAssemblyName { get; set; }
            public string NewTypeName { get; set; }
        }

    }
}
