/*
 * Abstract base for screen components, holding a fixed row and column, a parent link and a Source
 * string. Components are ordered by position. The static helpers classify a component into a
 * ComponentType and convert it to another type through a converter delegate. When the converted
 * component's parent is a list or grid container, they replace it there. They also duplicate a
 * component under a new Id and generate Ids from a title plus the current clock ticks.
 */
using System;

namespace Dorvoza.ComponentModel
{
    public abstract class Component : IComponent
    {
        private IComponent _parent;
        private int _screenRow;
        private int _screenCol;
        abstract public IComponent CopyComponent();

        public string Source { get; set; }

        public virtual int ScreenRow { get { return _screenRow; } }
        public virtual int ScreenCol { get { return _screenCol; } }

        public Component( int row, int col )
        {
            _screenRow = row;
            _screenCol = col;
        }

        public IComponent Parent { get { return _parent; } set { _parent = value; } }

        /// <summary>
        /// The walk starts at this component itself, so it returns this when it already is a T. It
        /// returns null when no ancestor up the Parent chain matches.
        /// </summary>
        public T FindParent<T>()  where T : class
        {
            IComponent c = this;
            while (c != null)
            {
                if (c is T)
                    return c as T;
                c = c.Parent;
            }
            return null;
        }

        public int CompareTo( IComponent c )
        {
            if (c == null) throw new ArgumentException( "cannot compare to null" );

            // Row is shifted into the upper 16 bits so that rows compare before columns. For
            // example, row 2 col 5 gives 131077 and row 1 col 80 gives 65616, so the difference is
            // positive. The ordering holds only while columns stay below 65536.
            int lhv = (ScreenRow << 16) + ScreenCol;
            int rhv = (c.ScreenRow << 16) + c.ScreenCol;
            return lhv - rhv;
        }

        /// <summary>
        /// A null component throws. An unsupported componentType throws ArgumentOutOfRangeException
        /// from GetComponentFactory before anything is converted or replaced. Only list and grid
        /// containers are updated; under any other parent, the caller must place the returned
        /// component itself.
        /// </summary>
        public static IComponent ConvertComponentType( IComponent component, ComponentType componentType, Screen.IScreenData screenData )
        {
            if (component != null)
            {
                var convert = GetComponentFactory( componentType );
                var newComponent = convert( component, screenData );
                // The three message kinds share one converter, which leaves the type to set here.
                if (newComponent is MessageComponent message)
                    message.Type = componentType == ComponentType.ErrorMessage ? MessageComponent.MsgType.Error
                        : componentType == ComponentType.WarningMessage ? MessageComponent.MsgType.Warning : MessageComponent.MsgType.Information;
                // The message type is set before the swap, so the container receives the finished
                // component.
                if (component.Parent is ListComponentContainer)
                {
                    // update list container with new component
                    (component.Parent as ListComponentContainer).Replace( component, newComponent );
                }
                else if (component.Parent is GridComponentContainer)
                {
                    // update grid container with new component
                    (component.Parent as GridComponentContainer).Replace( component, newComponent );
                }
                return newComponent;
            }
            throw new Exception( "Failed to switch component" );
        }

        /// <summary>
        /// Maps each convertible type to a converter. Template, Workflow, SpanGroup, Empty, Table,
        /// Logo and Footer have no converter and reach the throw.
        /// </summary>
        static private ConvertComponent GetComponentFactory( ComponentType componentType )
        {
            switch (componentType)
            {
                case ComponentType.Header:
                    return Converters.CreateHeader;
                case ComponentType.DataLabel:
                    return Converters.CreateText;
                case ComponentType.DataValue:
                    return Converters.CreateDataValue;
                case ComponentType.Field:
                    return Converters.CreateField;
                case ComponentType.MenuItem:
                    return Converters.CreateMenuItem;
                case ComponentType.Button:
                    return Converters.CreateButton;
                case ComponentType.Shortcut:
                    return Converters.CreateShortcut;
                case ComponentType.Image:
                    return Converters.CreateImage;
                case ComponentType.ErrorMessage:
                case ComponentType.InfoMessage:
                case ComponentType.WarningMessage:
                    return Converters.CreateMessage;
            }
            throw new ArgumentOutOfRangeException( "componentType" );
        }

        /// <summary>
        /// Create a duplicate of a component with a new Id.  Return the original Id as
        /// well in case it's required.
        /// </summary>
        /// <param name="component">The IComponent to duplicate</param>
        /// <param name="Id">New Id string</param>
        /// <param name="originalId">Output: Original Id of passed in Component</param>
        /// <returns></returns>
        public static IComponent Duplicate( IComponent component, string Id, out string originalId )
        {
            // Dispatch goes through GetComponentType, which throws for an unrecognised class. A
            // null component maps to Empty and falls through to the default result.
            switch (GetComponentType( component ))
            {
                case ComponentType.Header:
                    {
                        var header = component as HeaderComponent;
                        var nc = header.CopyComponent();
                        (nc as HeaderComponent).Id = Id;
                        originalId = header.Id;
                        return nc;
                    }
                case ComponentType.DataLabel:
                case ComponentType.DataValue:
                    {
                        var text = component as TextComponent;
                        var nc = text.CopyComponent();
                        (nc as TextComponent).Id = Id;
                        originalId = text.Id;
                        return nc;
                    }
                case ComponentType.Field:
                    {
                        var field = component as FieldComponent;
                        var nc = field.CopyComponent();
                        (nc as FieldComponent).Id = Id;
                        originalId = field.Id;
                        return nc;
                    }
                case ComponentType.MenuItem:
                    {
                        var menuItem = component as MenuItemComponent;
                        var nc = menuItem.CopyComponent();
                        (nc as MenuItemComponent).Id = Id;
                        originalId = menuItem.Id;
                        return nc;
                    }
                case ComponentType.Button:
                    {
                        var button = component as ButtonComponent;
                        var nc = button.CopyComponent();
                        (nc as ButtonComponent).Id = Id;
                        originalId = button.Id;
                        return nc;
                    }
                case ComponentType.Shortcut:
                    {
                        var shortcut = component as ShortcutComponent;
                        var nc = shortcut.CopyComponent();
                        // Shortcuts are copied without assigning the new Id, and originalId is
                        // reported as null rather than the copy's Id.
                        originalId = null;
                        return nc;
                    }
                case ComponentType.Image:
                    {
                        var image = component as ImageComponent;
                        var nc = image.CopyComponent();
                        (nc as ImageComponent).Id = Id;
                        originalId = image.Id;
                        return nc;
                    }
                case ComponentType.ErrorMessage:
                case ComponentType.WarningMessage:
                case ComponentType.InfoMessage:
                    {
                        var message = component as MessageComponent;
                        var nc = message.CopyComponent() as MessageComponent;
                        nc.Id = Id;
                        originalId = message.Id;
                        return nc;
                    }
            }

            // Types with no case here, such as Template, Workflow, Table, Logo, Footer, SpanGroup
            // and Empty, yield null with an empty originalId.
            originalId = "";
            return null;
        }

        public static ComponentType GetComponentType( IComponent component )
        {
            // The tests run in sequence and the first matching class decides the result, so moving
            // a check can change how a subclass is classified.
            if (component == null)
                return ComponentType.Empty;
            if (component is ScreenTemplate)
                return ComponentType.Template;
            if (component is Workflow || component is WorkflowAction)
                return ComponentType.Workflow;
            if (component is SpanGroup)
                return ComponentType.SpanGroup;
            if (component is EmptyComponent)
                return ComponentType.Empty;
            if (component is TableComponent)
                return ComponentType.Table;
            if (component is LogoComponent)
                return ComponentType.Logo;
            if (component is HeaderComponent)
                return ComponentType.Header;
            if (component is FooterComponent)
                return ComponentType.Footer;
            if (component is TextComponent)
            {
                var text = component as TextComponent;
                // Any text type other than DataLabel is reported as DataValue.
                if (text.Type == TextComponent.TextType.DataLabel)
                    return ComponentType.DataLabel;
                return ComponentType.DataValue;
            }
            if (component is FieldComponent)
                return ComponentType.Field;
            if (component is MenuItemComponent)
                return ComponentType.MenuItem;
            if (component is ButtonComponent)
                return ComponentType.Button;
            if (component is ShortcutComponent)
                return ComponentType.Shortcut;
            if (component is MessageComponent)
            {
                var msg = component as MessageComponent;
                if (msg.Type == MessageComponent.MsgType.Error)
                    return ComponentType.ErrorMessage;
                if (msg.Type == MessageComponent.MsgType.Warning)
                    return ComponentType.WarningMessage;
                if (msg.Type == MessageComponent.MsgType.Information)
                    return ComponentType.InfoMessage;
            }
            // A MessageComponent whose Type matches none of the three kinds falls through to here.
            // Unless it is also an ImageComponent, it ends at the throw below.
            if (component is ImageComponent)
                return ComponentType.Image;

            throw new Exception( string.Format( "Unknown component: {0}", component.GetType().Name ) );
        }

        /// <summary>
        /// Return an new Identifier string
        /// </summary>
        /// <param name="IdTitle">Identifier passed by user. Usually Label or Value</param>
        /// <returns>New ID for use in template</returns>
        public static string GenerateID( string IdTitle )
        {
            // The Id is the title, an underscore and DateTime.Now.Ticks; a title of "Save" gives
            // "Save_" followed by the tick count. Uniqueness relies on the tick value differing
            // between calls with the same title.
            return string.Format( "{0}_{1}", IdTitle, DateTime.Now.Ticks );
        }
    }
}
