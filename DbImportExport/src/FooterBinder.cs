using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace DbImportExport
{
    /// <summary>
    /// Binds the types of a compound file's footer while it is read back. Only the types that
    /// a footer is written with are bound, whatever assembly versions the file names; any other
    /// type in the file is refused, so the file cannot make the formatter build other objects.
    /// </summary>
    internal class FooterBinder : SerializationBinder
    {
        private static readonly Type[] footerTypes = new Type[] {
            typeof(CompoundFileFooter), typeof(CFDataBlockInfo), typeof(List<CFDataBlockInfo>),
            typeof(Dictionary<string, object>), typeof(KeyValuePair<string, object>),
            EqualityComparer<string>.Default.GetType() };

        public override Type BindToType(string assemblyName, string typeName)
        {
            string name = WithoutAssemblies(typeName);
            foreach (Type type in footerTypes)
            {
                if (WithoutAssemblies(type.FullName) == name)
                    return type;
            }
            throw new SerializationException("The file footer holds an unexpected type: " + typeName);
        }

        // "List`1[[X, Asm, Version=..., PublicKeyToken=...]]" becomes "List`1[[X]]".
        private static string WithoutAssemblies(string typeName)
        {
            return Regex.Replace(typeName, @", [^\[\]]*", "");
        }
    }
}
