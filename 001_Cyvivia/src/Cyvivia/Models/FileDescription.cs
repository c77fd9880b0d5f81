/*
 * Holds a name and path pair that the project uses to describe its files. Both are written as the
 * XML attributes "name" and "path", and both start as empty strings, so neither is null after
 * construction.
 */
using System;
using System.Xml.Serialization;

namespace Cyvivia.Models
{
    [Serializable()]
    public class FileDescription
    {
		#region Generated Proptery Getters And Setters For File

		private string _name;
        [XmlAttribute("name")]
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }

        private string _path;
        [XmlAttribute("path")]
        public string Path
        {
            get
            {
                return _path;
            }

            set
            {
                _path = value;
            }
        }

		#endregion Generated Proptery Getters And Setters For File

		public FileDescription()
        {
            _name = "";
            _path = "";
        }

        /// <summary>
        /// Formats as the name followed by the path in parentheses. For example, Name "main" and
        /// Path "scripts/main.js" give "main (scripts/main.js)".
        /// </summary>
        public override string ToString()
        {
            return this.Name + " (" + this.Path + ")";
        }
    }
}
