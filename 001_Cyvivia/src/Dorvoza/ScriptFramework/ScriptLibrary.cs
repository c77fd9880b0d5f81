/*
 * Defines the XML-serialized root of a script library, holding a version attribute and a script
 * list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Dorvoza.ScriptFramework
{
    [XmlRoot("ScriptLibrary")]
    public class ScriptLibrary
    {
        public const string Lib_Extension = ".wlxjs";
        [XmlIgnore]
        public const int Current_Version = 0;

        [XmlAttribute("version")]
        public int Version { get; set; }

        /// <summary>
        /// Each entry is written with an element named for its runtime type, so ScriptWithScope
        /// items keep their type when read back.
        /// </summary>
        [XmlArrayItem(typeof(Script))]
        [XmlArrayItem(typeof(ScriptWithScope))]
        public List<Script> Scripts = new List<Script>();
    }
}
