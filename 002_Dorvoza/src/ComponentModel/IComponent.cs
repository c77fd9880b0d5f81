using System;

namespace Dorvoza.ComponentModel
{
    /// <summary>
    /// A node of the component tree. Its screen position is 0-based and orders it among its
    /// siblings.
    /// </summary>
    public interface IComponent : IComparable<IComponent>
    {
        int ScreenRow { get; }
        int ScreenCol { get; }
        IComponent Parent { get; set; }
        IComponent CopyComponent();
    }
}
