/*
 * Contract for a named resource that reports whether it came from scripts and can remove itself
 * from the list that holds it.
 */
using System.Net.NetworkInformation;

namespace Cyvivia.Models
{
    public interface IResourceDescription
    {
        string Name { get; }
        bool ResourceTakenFromScripts { get; }
        bool RemoveFromList();
    }
}
