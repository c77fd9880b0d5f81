/*
 * Describes a web resource either as a project file or as a resource attached to a script, with
 * value equality so descriptions can be compared and looked up. The base class compares Name and
 * ResourceTakenFromScripts. Each subclass adds its own field and fixes the flag, false for files
 * and true for scripts, so a file description never equals a script description. RemoveFromList
 * deletes the matching entry from ProjectManager's current project: the web resource list for
 * files, or the owning script's resource list for scripts.
 */
using System;
using Cyvivia.Classes;
using System.Linq;
using AppResources;

namespace Cyvivia.Models
{
    public abstract class ResourceDescription : IResourceDescription
    {
        public string Name { get; }

        public bool ResourceTakenFromScripts { get; }

        protected ResourceDescription(string name, bool resourceTakenFromScripts)
        {
            Name = name;
            ResourceTakenFromScripts = resourceTakenFromScripts;
        }

        public abstract bool RemoveFromList();

        public override bool Equals(object obj)
        {
            ResourceDescription resDesc2 = obj as ResourceDescription;
            if (resDesc2 == null)
            {
                return false;
            }

            return (this.Name == resDesc2.Name && this.ResourceTakenFromScripts == resDesc2.ResourceTakenFromScripts);
        }

        /// <summary>
        /// XORs the hashes of the same fields that Equals compares, so equal descriptions get equal
        /// hashes. Name must not be null here.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Name.GetHashCode() ^ this.ResourceTakenFromScripts.GetHashCode();
        }

        /// <summary>
        /// Object.Equals returns true when both arguments are null and false when only one is;
        /// otherwise it calls the virtual Equals, so the subclass comparison is the one used.
        /// </summary>
        public static bool operator ==(ResourceDescription resDesc1, ResourceDescription resDesc2)
        {
            return Object.Equals(resDesc1, resDesc2);
        }

        public static bool operator !=(ResourceDescription resDesc1, ResourceDescription resDesc2)
        {
            return !Object.Equals(resDesc1, resDesc2);
        }
    }

    public class FileResourceDescription : ResourceDescription
    {
        public string Path { get; }

        public FileResourceDescription(string name, string path) : base(name, false)
        {
            Path = path;
        }

        /// <summary>
        /// Requires obj to be a FileResourceDescription with a matching Name, flag and Path. For
        /// example, two files named "logo.png" with different paths are not equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            FileResourceDescription resDesc2 = obj as FileResourceDescription;
            if (resDesc2 == null)
            {
                return false;
            }

            return (base.Equals(obj) && this.Path == resDesc2.Path);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() ^ this.Path.GetHashCode();
        }

        /// <summary>
        /// Finds the first web resource entry with this Name, ignoring Path, and returns the result
        /// of removing it. First throws when no entry has that name, so an entry is expected to
        /// exist.
        /// </summary>
        public override bool RemoveFromList()
        {
            FileDescription webResourceHasFileResource = ProjectManager.Instance.CurrentProject.WebResourceListInfo.First(x => x.Name == this.Name);
            return ProjectManager.Instance.CurrentProject.WebResourceListInfo.Remove(webResourceHasFileResource);
        }

        /// <summary>
        /// These overloads are chosen by compile-time type. Comparing two FileResourceDescription
        /// variables still compares Path, the same as the base operator does through the virtual
        /// Equals.
        /// </summary>
        public static bool operator ==(FileResourceDescription resDesc1, FileResourceDescription resDesc2)
        {
            return Object.Equals(resDesc1, resDesc2);
        }

        public static bool operator !=(FileResourceDescription resDesc1, FileResourceDescription resDesc2)
        {
            return !Object.Equals(resDesc1, resDesc2);
        }
    }

    public class ScriptResourceDescription : ResourceDescription
    {
        public string ScriptName { get; }

        public ScriptResourceDescription(string name, string scriptName) : base(name, true)
        {
            ScriptName = scriptName;
        }

        /// <summary>
        /// Requires obj to be a ScriptResourceDescription and compares ScriptName in addition to
        /// the base fields.
        /// </summary>
        public override bool Equals(object obj)
        {
            ScriptResourceDescription resDesc2 = obj as ScriptResourceDescription;
            if (resDesc2 == null)
            {
                return false;
            }

            return (base.Equals(obj) && this.ScriptName == resDesc2.ScriptName);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() ^ this.ScriptName.GetHashCode();
        }

        /// <summary>
        /// Looks up the script whose DisplayName equals ScriptName, then the first of its resources
        /// whose FileName equals Name. Returns false when no script matches. When the script has no
        /// such resource, Remove receives null and also returns false.
        /// </summary>
        public override bool RemoveFromList()
        {
            Dorvoza.ScriptFramework.ScriptWithScope scriptWithResourceObject = ProjectManager.Instance.CurrentProject.Scripts.Find(x => x.DisplayName == ScriptName);
            if (scriptWithResourceObject != null)
            {
                Dorvoza.ScriptFramework.ScriptResource webResourceObj = scriptWithResourceObject.Resources.Find(resource => resource.FileName == this.Name);
                return scriptWithResourceObject.Resources.Remove(webResourceObj);
            }
            else
            {
                return false;
            }
        }

        public static bool operator ==(ScriptResourceDescription resDesc1, ScriptResourceDescription resDesc2)
        {
            return Object.Equals(resDesc1, resDesc2);
        }

        public static bool operator !=(ScriptResourceDescription resDesc1, ScriptResourceDescription resDesc2)
        {
            return !Object.Equals(resDesc1, resDesc2);
        }
    }
}
