/*
 * Base for containers that keep their children in an ordered list and route additions by type.
 * SmartAdd sends shortcuts to the root's context menu when a Root can be reached, sends workflow
 * actions to the nearest screen template's Workflow, and sorts other components in by CompareTo.
 * Append, AddFirst, Insert and InsertAfter instead check IsAllowed, which bars some types from
 * span groups and footers and refuses a logo or footer when one is already found. Remove also
 * searches nested containers. A container reports its first child's position when it has one.
 */
using System.Collections.Generic;
using System;

namespace Dorvoza.ComponentModel
{
    public abstract class ListComponentContainer : ComponentContainer
    {
        /// <summary>
        /// Subclass copy constructors replace this list with a new one before filling it with
        /// copied children.
        /// </summary>
        protected List<IComponent> List { get; set; }

        public ListComponentContainer(int row = -1, int col = -1)
            : base(null, row, col)
        {
            this.List = new List<IComponent>();
        }

        public override int Count
        {
            get
            {
                return this.List.Count;
            }
        }

        /// <summary>
        /// An empty container reports the base position, which is -1 for the subclasses here that
        /// pass no position. Otherwise it reports the first child's row, so moving or sorting
        /// children changes the container's own reported position.
        /// </summary>
        public override int ScreenRow
        {
            get
            {
                if (this.List.Count > 0)
                {
                    return this.List[0].ScreenRow;
                }
                return base.ScreenRow;
            }
        }

        public override int ScreenCol
        {
            get
            {
                if (this.List.Count > 0)
                {
                    return this.List[0].ScreenCol;
                }
                return base.ScreenCol;
            }
        }


        /// <summary>
        /// Yields the children in list order. Adding to or removing from the list while enumerating
        /// makes the List enumerator throw.
        /// </summary>
        public override IEnumerator<IComponent> GetEnumerator()
        {
            foreach (IComponent c in List)
            {
                yield return c;
            }
        }

        /// <summary>
        /// Returns false for null and for a shortcut that was redirected to the context menu; every
        /// other path returns true. Footers skip both IsAllowed and sorting and simply go to the
        /// end.
        /// </summary>
        public bool SmartAdd(IComponent component)
        {
            if (component == null)
            {
                return false;
            }

            if (component is FooterComponent)
            {
                List.Add(component);
                component.Parent = this;
                return true;
            }

            // The false result here tells the caller the shortcut did not land in this container,
            // even though it was added to the root's menu.
            if (component is ShortcutComponent && AddContextMenuItem(component))
            {
                //this was an item added to the top level context menu, so we are done here.
                return false;
            }

            // Shortcuts still at the default (0, 0) position skip ordering and go to the end.
            // Parent is not assigned on this path.
            if (component is ShortcutComponent && component.ScreenRow == 0 && component.ScreenCol == 0)
            {
                List.Add(component);
                return true;
            }

            if (component is WorkflowAction)
            {
                AddWorkflowItem(component);
                return true;
            }

            component.Parent = this;
            // Inserts before the first child whose CompareTo against the new component is
            // positive, so children that compare equal keep their arrival order. If no child is
            // greater, the component goes at the end.
            int insertSpot = List.FindIndex(c => c.CompareTo(component) > 0);
            if (insertSpot < 0)
            {
                List.Add(component);
            }
            else
            {
                List.Insert(insertSpot, component);
            }
            return true;
        }

        /// <summary>
        /// A Workflow takes the action directly. Any other container finds its ScreenTemplate
        /// ancestor, creates and adds a Workflow there when FindFirst finds none, and forwards the
        /// action to it. Without a template ancestor nothing is added and the method returns false,
        /// a result SmartAdd ignores.
        /// </summary>
        private bool AddWorkflowItem(IComponent component)
        {
            if (this is Workflow)
            {
                //this is a workfow, so go ahead and add the action.
                List.Add(component);
                return true;
            }


            var template = this.FindParent<ScreenTemplate>();
            if (template != null)
            {
                var workflow = template.FindFirst<Workflow>(true);
                if (workflow == null)
                {
                    workflow = new Workflow();
                    template.SmartAdd(workflow);
                }

                workflow.SmartAdd(component);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Uses only position[0] and does not set Parent. An empty array, or an index past Count,
        /// makes the call throw.
        /// </summary>
        public override bool Insert(IComponent component, params int[] position)
        {
            if (component == null)
            {
                return false;
            }

            if (!IsAllowed(component))
            {
                return false;
            }

            List.Insert(position[0], component);
            return true;
        }

        /// <summary>
        /// When FindFirst finds a footer, the new component goes just before the last entry so that
        /// entry stays last. For example, with [Header, Field, Footer] Count is 3 and the insert
        /// lands at index 2.
        /// </summary>
        public override bool Append(IComponent component)
        {
            if (component == null)
            {
                return false;
            }

            if (!IsAllowed(component))
            {
                return false;
            }

            component.Parent = this;

            if (this.FindFirst<FooterComponent>(false) != null)
            {
                List.Insert(Count - 1, component);
                return true;
            }

            List.Add(component);
            return true;
        }

        /// <summary>
        /// Inserts at index 0, or at index 1 when the first child is a logo, so a leading logo
        /// stays first. A shortcut taken by the root's context menu returns true without being
        /// added here.
        /// </summary>
        public override bool AddFirst(IComponent component)
        {
            if (component == null)
            {
                return false;
            }

            if (!IsAllowed(component))
            {
                return false;
            }

            if (component is ShortcutComponent && AddContextMenuItem(component))
            {
                //this was an item added to the top level context menu, so we are done here.
                return true;
            }

            int index = 0;

            if (List.Count > 0 && List[0] is LogoComponent)
            {
                index += 1;
            }

            component.Parent = this;

            List.Insert(index, component);
            return true;
        }

        /// <summary>
        /// Matches the first child that is an IHtmlTag with the given Id. A null id inserts at the
        /// front and an unmatched id appends. The id "Footer" inserts before its match so the new
        /// component stays ahead of that element; any other match inserts right after it.
        /// </summary>
        public override bool InsertAfter(string afterComponentId, IComponent component)
        {
            if (component == null)
            {
                return false;
            }

            if (!IsAllowed(component))
            {
                return false;
            }

            component.Parent = this;

            if (afterComponentId == null)
            {
                List.Insert(0, component);
                return true;
            }

            int index = List.FindIndex(delegate (IComponent c) { return c is IHtmlTag && afterComponentId.Equals((c as IHtmlTag).Id); });
            if (index < 0)
            {
                List.Add(component);
            }
            else if (afterComponentId == "Footer")
            {
                List.Insert(index, component);
            }
            else
            {
                List.Insert(index + 1, component);
            }
            return true;
        }

        /// <summary>
        /// SpanGroups refuse logos, footers, grid containers, shortcuts and messages. Footers
        /// refuse logos, footers, shortcuts and messages. Any container refuses a logo or a footer
        /// when FindFirst with false already finds one.
        /// </summary>
        private bool IsAllowed(IComponent component)
        {
            if (this is SpanGroup)
            {
                if (component is LogoComponent)
                {
                    return false;
                }
                else if (component is FooterComponent)
                {
                    return false;
                }
                else if (component is GridComponentContainer)
                {
                    return false;
                }
                else if (component is ShortcutComponent)
                {
                    return false;
                }
                else if (component is MessageComponent)
                {
                    return false;
                }
            }
            if (this is FooterComponent)
            {
                if (component is LogoComponent)
                {
                    return false;
                }
                else if (component is FooterComponent)
                {
                    return false;
                }
                else if (component is ShortcutComponent)
                {
                    return false;
                }
                else if (component is MessageComponent)
                {
                    return false;
                }
            }

            if (this.FindFirst<LogoComponent>(false) != null && component is LogoComponent)
            {
                return false;
            }

            if (this.FindFirst<FooterComponent>(false) != null && component is FooterComponent)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tries to remove the component directly first. If that fails, it asks each child
        /// container in turn and stops at the first one that succeeds. Returns false when nothing
        /// removed it.
        /// </summary>
        public override bool Remove(IComponent component)
        {
            if (component == null)
            {
                return false;
            }

            // Move the footer's shortcuts to the back of the screen if the footer is being removed
            // this way the shortcuts are not removed when the footer is swiped away on mobile
            if (component is FooterComponent && List.Contains(component))
            {
                // The footer's children are appended after the existing entries and also remain in
                // the footer's own list.
                foreach (var comp in (component as FooterComponent).List)
                {
                    List.Add(comp);
                }
            }

            if (List.Remove(component))
            {
                return true;
            }
            else
            {
                foreach (IComponent compTemp in List)
                {
                    if (compTemp is ComponentContainer)
                    {
                        var comp = compTemp as ComponentContainer;
                        // When a nested removal leaves a SpanGroup holding a single child,
                        // Deconstruct is called on that group.
                        if (comp.Remove(component))
                        {
                            //only layouts are allow to have a single element
                            if (comp is SpanGroup && comp.Count == 1)
                            {
                                (comp as SpanGroup).Deconstruct();
                            }
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Parent is set before the search. The first direct child that is the same reference as
        /// original is swapped in place. Otherwise the request goes to every footer child, and
        /// nothing changes when none of them holds original.
        /// </summary>
        public override void Replace(IComponent original, IComponent component)
        {
            component.Parent = this;

            int index = List.FindIndex((x) => x == original);
            if (index != -1)
            {
                List[index] = component;
                return;
            }

            foreach (var item in List)
            {
                if (item is FooterComponent)
                {
                    (item as FooterComponent).Replace(original, component);
                }
            }
        }

        /// <summary>
        /// A ContextMenu never redirects, so shortcuts given to it stay there rather than being
        /// sent on again. Other containers find their Root ancestor, create and add a ContextMenu
        /// there when none is found, and hand the component over. With no Root ancestor the method
        /// returns false and the caller adds the component itself.
        /// </summary>
        private bool AddContextMenuItem(IComponent component)
        {

            // this bypass is required to allow contextmenu items within Root context menu
            if (!(this is ContextMenu))
            {
                Root root = this.FindParent<Root>();
                if (root != null)
                {
                    var menu = root.FindFirst<ContextMenu>(true);
                    if (menu == null)
                    {
                        menu = new ContextMenu();
                        root.SmartAdd(menu);
                    }

                    menu.SmartAdd(component);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The m argument is ignored. An n at or past Count gives null, but a negative n throws
        /// from the list indexer.
        /// </summary>
        public override IComponent GetComponent(int n, int m = 0)
        {
            if (n >= List.Count)
            {
                return null;
            }

            return this.List[n];
        }

        public int IndexOf(IComponent component)
        {
            return this.List.IndexOf(component);
        }

        /// <summary>
        /// Matches the exact runtime type, so instances of subclasses of type are not returned.
        /// Gives null when nothing matches.
        /// </summary>
        public IComponent GetFirstComponentOfType(Type type)
        {
            return this.List.Find(x => x.GetType() == type);
        }
    }
}
