/*
 * Base for components that hold children and expose them through enumeration, with storage and
 * editing left to subclasses. The search helpers walk the children depth first in enumeration
 * order and stop at the first hit. FindComponent matches the Id of IHtmlTag components, FindFirst
 * and FindComponents match by type, and FindAny turns FindFirst into a yes or no. Deconstruct
 * dissolves the container into a ListComponentContainer parent and puts its children where it
 * stood.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorvoza.ComponentModel
{
    public abstract class ComponentContainer : Component, IEnumerable<IComponent>
    {
        public ComponentContainer(IComponent parent, int row = -1, int col = -1)
            : base(row, col)
        {
            Parent = parent;
        }

        /// <summary>
        /// Checks this container's own Id first, then each child's Id. It descends into a child
        /// container before moving on to the next sibling, so the first match in pre-order wins.
        /// </summary>
        public IComponent FindComponent(string componentId)
        {
            if (componentId == null)
            {
                return null;
            }
            if (this is IHtmlTag)
            {
                IHtmlTag tag = this as IHtmlTag;
                if (componentId.Equals(tag.Id))
                {
                    return this;
                }
            }
            foreach (IComponent component in this)
            {
                if (component is IHtmlTag)
                {
                    IHtmlTag tag = component as IHtmlTag;
                    if (componentId.Equals(tag.Id))
                    {
                        return component;
                    }
                }
                if (component is ComponentContainer)
                {
                    IComponent c = (component as ComponentContainer).FindComponent(componentId);
                    if (c != null)
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A child that matches T is returned without looking inside it; with deep false only
        /// direct children are tested.
        /// </summary>
        public T FindFirst<T>(bool deep) where T : class
        {
            foreach (IComponent child in this)
            {
                if (child is T)
                {
                    return child as T;
                }
                if (child is ComponentContainer && deep)
                {
                    T sub = (child as ComponentContainer).FindFirst<T>(deep);
                    if (sub != null)
                    {
                        return sub;
                    }
                }
            }
            return null;
        }

        public List<T> FindComponents<T>(bool deep) where T : class
        {
            List<T> found = new List<T>();
            foreach (IComponent child in this)
            {
                // Because of the else branch, a container that is itself a T is collected but
                // never searched, so T items nested inside it are not returned.
                if (child is T)
                {
                    found.Add(child as T);
                }
                else if (child is ComponentContainer && deep)
                {
                    found.AddRange((child as ComponentContainer).FindComponents<T>(deep));
                }
            }
            return found;
        }

        public bool FindAny<T>(bool deep) where T : class
        {
            return FindFirst<T>(deep) != null;
        }

        public abstract IEnumerator<IComponent> GetEnumerator();

        public abstract int Count { get; }

        public abstract bool Insert(IComponent component, params int[] position);

        public abstract bool Remove(IComponent component);

        public abstract bool Append(IComponent component);

        public abstract void Replace(IComponent original, IComponent component);

        public abstract IComponent GetComponent(int n, int m = 0);

        public abstract bool AddFirst(IComponent component);

        public abstract bool InsertAfter(string afterComponentId, IComponent component);

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Does nothing unless the parent is a ListComponentContainer. Otherwise the container is
        /// removed and its children, minus EmptyComponent placeholders, are inserted in order from
        /// its old index: parent [A, this, B] with children [x, empty, y] becomes [A, x, y, B].
        /// </summary>
        public void Deconstruct()
        {
            ListComponentContainer parent = Parent as ListComponentContainer;
            if (parent == null)
            {
                return;
            }
            int index = parent.IndexOf(this);
            parent.Remove(this);
            foreach (IComponent component in this)
            {
                if (component.GetType() == typeof(EmptyComponent)) continue;
                component.Parent = parent;
                parent.Insert(component, index);
                index++;
            }
        }
    }
}
