/*
 * Holds template groups for enumeration and lookup. Template names are compared across all groups,
 * and GetNextAutoNumberTemplateName keeps counting until TemplateNameIsUnique finds no template
 * with the candidate name. FindGroup can create a missing group, seeding it with a 'global'
 * template whose match expression is 'false' and which carries a context menu. Every lookup scans
 * groups in insertion order and returns the first hit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dorvoza.ComponentModel;

namespace Dorvoza.Template
{
    public class Templates : IEnumerable<ScreenGroup>
    {
        private readonly List<ScreenGroup> _groupList = new List<ScreenGroup>();

        public const int Version_Current = 3;

        public int Version { get; set; }
        public int CountGroup => _groupList.Count;

        /// <summary>
        /// Sums the group counts, so the global template added by FindGroup when creating a group
        /// is included here; CountCustomTemplates leaves it out.
        /// </summary>
        public int CountTemplates
        {
            get
            {
                var count = 0;
                foreach (var group in _groupList)
                {
                    count += group.Count;
                }
                return count;
            }
        }
        /// <summary>
        /// Tallies the number of templates that are not the "global" template.
        /// </summary>
        public int CountCustomTemplates
        {
            get
            {
                var count = 0;
                foreach (var group in _groupList)
                {
                    // The name test ignores case and treats a null name as custom, so a template
                    // named 'Global' is also excluded.
                    count += group.Where(x => x.Name?.ToLower() != "global").Count();
                }
                return count;
            }
        }

        public Templates()
        {
            NextAutoNumber = 1;
            Version = Version_Current;
        }

        public int NextAutoNumber { get; set; }

        public string GetNextAutoNumberTemplateName()
        {
            string name;
            do
            {
                // The counter advances past every name tried, taken or not. With T1 and T2 in use
                // and NextAutoNumber at 1, the call returns T3 and leaves NextAutoNumber at 4.
                name = "T" + (NextAutoNumber++);
            } while (!TemplateNameIsUnique(name));
            return name;
        }

        public bool TemplateNameIsUnique(string name)
        {
            foreach (var group in _groupList)
            {
                foreach (var t in group)
                {
                    // The comparison is ordinal and case-sensitive, so 'T1' and 't1' count as
                    // different names.
                    if (name.Equals(t.Name))
                        return false;
                }
            }
            return true;
        }

        public void Add(ScreenGroup screenGroup)
        {
            // Null groups are ignored, and duplicate groups are not checked.
            if (screenGroup == null) return;
            _groupList.Add(screenGroup);
        }

        public ScreenGroup FindGroup(string name, bool create = false)
        {
            foreach (var list in _groupList)
            {
                // Groups with a null name never match, so FindGroup(null, true) adds a new group
                // on every call.
                if (list.Name != null && list.Name.Equals(name))
                    return list;
            }
            if (create)
            {
                var list = new ScreenGroup();
                list.Name = name;
                _groupList.Add(list);

                // add a "global" template
                var globalTemplate = new ScreenTemplate()
                {
                    Name = "global",
                    Match = "false"
                };
                var contextMenu = new ContextMenu();
                globalTemplate.SmartAdd(contextMenu);
                list.Add(globalTemplate);
                return list;
            }
            return null;
        }

        public ScreenTemplate FindScreenTemplate(string name)
        {
            if (name == null) return null;
            foreach (var group in _groupList)
            {
                foreach (var st in group)
                {
                    if (name.Equals(st.Name))
                        return st;
                }
            }
            return null;
        }

        public ScreenTemplate FindScreenTemplateByIndex(int groupIndex, int screenIndex)
        {
            if (groupIndex < 0 || groupIndex >= CountGroup)
                return null;
            var group = _groupList[groupIndex];
            if (groupIndex < 0 || screenIndex > group.Count)
                return null;

            var i = 0;
            foreach (var st in group)
            {
                if (i == screenIndex)
                    return st;
                i++;
            }
            return null;
        }

        public bool RemoveScreenTemplate(ScreenTemplate template)
        {
            if (template == null) return false;
            foreach (var group in _groupList)
            {
                // Only the first group that holds the template loses it, because the search stops
                // there.
                if (group.Remove(template))
                    return true;
            }
            return false;
        }


        public IEnumerator<ScreenGroup> GetEnumerator()
        {
            // Yields from the live list, so adding a group during enumeration makes the List
            // enumerator throw.
            foreach (var st in _groupList)
            {
                yield return st;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
