/*
 * Maps each component's exact runtime type to one renderer instance, which is reused for every
 * component of that type. The lookup matches the type exactly, so a subclass of a listed type gets
 * no renderer unless it has its own entry. ContainerRenderer and HtmlScreenRenderer call the
 * result with ?., so an unlisted type writes nothing, and neither do its children.
 */
using System;
using System.Collections.Generic;
using Dorvoza.ComponentModel;

namespace Dorvoza.Render
{
    /// <summary>
    /// The renderer of each component type. Types with none (context menus, shortcuts, workflows)
    /// write nothing.
    /// </summary>
    public static class HtmlRendererFactory
    {
        /// <summary>
        /// Five container types share ContainerRenderer and four value types share ValueRenderer.
        /// Each entry is created once and reused on every call.
        /// </summary>
        private static readonly Dictionary<Type, IComponentRenderer> Renderers = new Dictionary<Type, IComponentRenderer>
        {
            { typeof(Root), new ContainerRenderer() },
            { typeof(ScreenTemplate), new ContainerRenderer() },
            { typeof(Layout), new ContainerRenderer() },
            { typeof(SpanGroup), new ContainerRenderer() },
            { typeof(FooterComponent), new ContainerRenderer() },
            { typeof(TableComponent), new TableRenderer() },
            { typeof(EmptyComponent), new EmptyComponentRenderer() },
            { typeof(LogoComponent), new LogoComponentRenderer() },
            { typeof(HeaderComponent), new ValueRenderer() },
            { typeof(TextComponent), new ValueRenderer() },
            { typeof(FieldComponent), new ValueRenderer() },
            { typeof(ImageComponent), new ValueRenderer() },
            { typeof(MenuItemComponent), new MenuItemRenderer() },
            { typeof(ButtonComponent), new ButtonRenderer() },
            { typeof(MessageComponent), new MessageRenderer() }
        };

        public static IComponentRenderer Get(Type componentType)
        {
            IComponentRenderer renderer;
            // TryGetValue gives null for a type with no entry instead of throwing.
            return Renderers.TryGetValue(componentType, out renderer) ? renderer : null;
        }
    }
}
