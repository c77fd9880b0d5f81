/*
 * Minimal contract: a view model exposing only a read-only Name.
 */
using System.Net.NetworkInformation;

namespace Cyvivia.ViewModels
{
    public interface IPagerViewModel
    {
        string Name { get;}
    }
}
