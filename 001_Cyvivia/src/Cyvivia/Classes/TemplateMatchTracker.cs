using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dorvoza.ComponentModel;
using Dorvoza.Screen;
using Dorvoza.Template.Find;

namespace Cyvivia.Classes
{
    /// <summary>
    /// Keeps one template index per screen, parallel to the screen list, so callers must report
    /// every screen or template change through the matching method or the two lists drift apart.
    /// </summary>
    public class TemplateMatchTracker
    {
        private static readonly ILog log = LogManager.GetLogger("velocity.console.TemplateMatchTracker");

        private IList<IScreenData> _screens;

        private IList<ScreenTemplate> _templates;

        public IList<ScreenTemplate> Templates => _templates;

        /// <summary>
        ///  The index refers to the screens. The values are the indexes into the templates array. -1 indicates no match.
        /// </summary>
        private List<int> _templateForScreen = new List<int>(); //custom index

        public TemplateMatchTracker()
        {

        }

        public ScreenTemplate this[int index] => CalcScreenTemplate(index);

        private ScreenTemplate CalcScreenTemplate(int index)
        {
            // Throws if index is outside the screen list; the tracker never bounds-checks the
            // caller's index.
            int templateIndex = _templateForScreen[index];
            if(templateIndex < 0)
            {
                return null;
            }
            // Templates are first-match in list order, so the stored index is the highest-priority
            // template that matched.
            return Templates[templateIndex];
        }

        /// <summary>
        /// Recomputes all template matches
        /// </summary>
        /// <param name="screens"></param>
        /// <param name="templates"></param>
        public void CompleteRefresh(IList<IScreenData> screens, IList<ScreenTemplate> templates)
        {
            log.Info($"Refresh template matching for screens...");
            long start_ms = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

            if (screens == null)
            {
                throw new ArgumentNullException(nameof(screens));
            }

            if (templates == null)
            {
                throw new ArgumentNullException(nameof(templates));
            }

            _screens = screens;
            _templates = templates;

            // Small jobs run sequentially because parallel setup costs more than it saves; for
            // example 9 screens times 10 templates is 90 checks and stays serial, 10 by 10 is 100
            // and goes parallel.
            if(screens.Count * templates.Count < 100)
            {
                MatchScreens();
            }
            else
            {
                ParallelMatchScreens();
            }
            long stop_ms = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

            // Ticks divided by TicksPerMillisecond yields whole milliseconds, so the two decimal
            // places always print as zero.
            log.Info($"Finished template matching in {stop_ms-start_ms:0.00} ms");
        }

        /// <summary>
        /// Moves the screen from beginIndex to endIndex. Returns false if the screen was unable to be moved due to the beginIndex not being smaller than the number of screens.
        /// </summary>
        /// <param name="beginIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        public bool ReArrangeTemplates(int beginIndex, int endIndex)
        {
            // beginIndex is only checked against the upper bound; a negative index throws from the
            // list.
            if (beginIndex < _screens.Count)
            {
                var screen = _screens[beginIndex];
                var template = _templateForScreen[beginIndex];
                _screens.RemoveAt(beginIndex);
                _templateForScreen.RemoveAt(beginIndex);
                // An endIndex past the end, after the removal has shrunk the list by one, means
                // append at the end.
                if(endIndex > _screens.Count)
                {
                    _screens.Add(screen);
                    _templateForScreen.Add(template);
                }
                else
                {
                    // Removing the screen shifted every later position down by one, so a target
                    // after the original slot is pulled back one; moving from 1 to 4 in five
                    // screens inserts at 3.
                    if(endIndex > beginIndex)
                    {
                        endIndex--;
                    }
                    _screens.Insert(endIndex, screen);
                    // The match index travels with the screen, so no template matching is redone
                    // for a move.
                    _templateForScreen.Insert(endIndex, template);
                }
                return true;
            }
            return false;
        }

        private void MatchScreens()
        {
            _templateForScreen.Clear();
            // Capacity is set to the screen count so the list does not regrow while adding.
            _templateForScreen.Capacity = _screens.Count;
            for (var i = 0; i < _screens.Count; i++)
            {
                //assume sorted
                _templateForScreen.Add(FindTemplateForScreen(_screens[i]));
            }
        }

        private void ParallelMatchScreens()
        {
            _templateForScreen.Clear();
            _templateForScreen.Capacity = _screens.Count;
            for (var i = 0; i < _screens.Count; i++)
            {
                // Each slot is filled with -1 first so the parallel loop can assign by position,
                // and screens that no thread reaches read as unmatched.
                _templateForScreen.Add(-1);
            }

            //Spawn 1 to verify that the templates here are sorted in priority order, by the priority in the template.xml
            //Otherwise, order is undefined! 
            _templateForScreen[0] = FindTemplateForScreen(_screens[0]);

            // Each iteration writes a distinct slot of a list whose size no longer changes, so the
            // threads do not contend for the same element.
            Parallel.For(1, _screens.Count, pos => 
            {
                _templateForScreen[pos] = FindTemplateForScreen(_screens[pos]);
            });
        }

        private int FindTemplateForScreen(IScreenData screen)
        {
            // Templates are tried in priority order and the first match wins; -1 is returned when
            // none match.
            for (var i = 0; i < Templates.Count; i++)
            {
                var t = Templates[i];
                if (TemplateMatcher.Match(screen, t.Match))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Changed the template in some way, we may be changing the matches of many/all screens. Look for new screens that use this template.
        /// </summary>
        public IList<int> TemplateMadeLessRestrictiveCheckForNewMatches(int index)
        {
            var stealScreens = new List<int>();
            var template = _templates[index];
            for (var i = 0; i < _screens.Count; i++)
            {
                var matchTemplateIndex = _templateForScreen[i];
                // Only screens held by a lower-priority template or by none can switch to this
                // one; screens on a higher-priority template keep it whatever this template now
                // matches.
                if (matchTemplateIndex > index || matchTemplateIndex == -1)
                {
                    if (TemplateMatcher.Match(_screens[i], template.Match))
                    {
                        //a revised template may work on this IScreenData now
                        stealScreens.Add(i);
                    }
                }
            }

            return stealScreens;
        }

        /// <summary>
        /// From the results of TemplateMadeLessRestrictiveCheckForNewMatches, find the new screens that should be switched to this template.
        /// </summary>
        /// <param name="matches"></param>
        /// <returns></returns>
        public IEnumerable<int> StolenNewMatches(IList<int> matches)
        {
            // Keeps the candidates that currently hold some template, so screens that were
            // unmatched (-1) are left out.
            return matches.Where(s => _templateForScreen[s] >= 0);
        }

        public void ApplyLessRestrictiveMatches(int index, IList<int> stolenScreens)
        {
            foreach(var stolenScreen in stolenScreens)
            {
                // No rematching is done here; the caller must pass indexes that came from
                // TemplateMadeLessRestrictiveCheckForNewMatches for the same index.
                _templateForScreen[stolenScreen] = index;
            }
        }

        /// <summary>
        /// Changed the template. This might have made the template more restrictive, require rearranging and creating a clone of these template. 
        /// </summary>
        public bool TemplateMadeMoreRestrictiveNeedClone(int index)
        {
            var template = _templates[index];

            for (var i = 0; i < _screens.Count; i++)
            {
                // Only screens already on this template can be lost by tightening it, so other
                // screens are not tested.
                if (_templateForScreen[i] == index)
                {
                    if (!TemplateMatcher.Match(_screens[i], template.Match))
                    {
                        //will need move screens off the old to the new template. 
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Call this when a template has been cloned with Template.Clone(index) then inserted at index+1
        /// </summary>
        public void InsertedClonedTemplate(int index)
        {
            var templateClone1 = _templates[index];
            var templateClone2 = _templates[index+1];

            for(var i = 0; i < _screens.Count; i++)
            {
                var templateIndex = _templateForScreen[i];
                // Screens on the original try the first copy and then the second, keeping
                // first-match priority between the two.
                if(templateIndex == index)
                {
                    if(TemplateMatcher.Match(_screens[i], templateClone1.Match))
                    {
                        _templateForScreen[i] = index;
                    }
                    else if(TemplateMatcher.Match(_screens[i], templateClone2.Match))
                    {
                        _templateForScreen[i] = index + 1;
                    }
                    else
                    {
                        // A screen that matched the original but neither copy means the two
                        // templates did not split the original's matches.
                        throw new InvalidOperationException("Maybe this was not really a clone?");
                    }
                }
                else if(templateIndex > index)
                {
                    // The insertion at index+1 pushes every later template down one place, so
                    // later indexes shift up by one.
                    _templateForScreen[i] = templateIndex + 1;
                }
            }
        }

        public void AppendedTemplate()
        {
            //Pretty easy to deal with if just appending a template. Quicker than re-calculating all matches.
            var newTemplateIndex = Templates.Count - 1;
            // An appended template has the lowest priority, so it can only pick up screens that
            // matched nothing; matched screens keep their template.
            var newTemplate = Templates[newTemplateIndex];
            
            for (var i = 0; i < _screens.Count; i++)
            {
                // Screens that already have a match are skipped, since any earlier template
                // outranks the new one.
                if (_templateForScreen[i] == -1)
                {
                    if (TemplateMatcher.Match(_screens[i], newTemplate.Match))
                        _templateForScreen[i] = newTemplateIndex;
                }
            }
        }

        public void DeletedTemplate(int index)
        {
           for (var i = 0; i < _screens.Count; i++)
            {
                var screenTemplateIndex = _templateForScreen[i];
                if (screenTemplateIndex == index)
                {
                    // we need to find the next template instead. This isn't well defined unless the templates end with a universal match, fyi
                    var screen = _screens[i];
                    // Matching is rerun against the list with the template already removed, so
                    // this must be called after the removal.
                    _templateForScreen[i] = FindTemplateForScreen(screen);
                }
                else if(screenTemplateIndex > index)
                {
                    // Every template after the deleted one moved up one place, so the stored index
                    // drops by one.
                    _templateForScreen[i] = screenTemplateIndex - 1;
                }
            }
        }

        public void AddedScreens(int startIndex)
        {
            // Assumes the screens from startIndex onward were appended to the end of the screen
            // list; screens inserted elsewhere would pair with the wrong match slots.
            _templateForScreen.Capacity = _screens.Count;
            for (var i = startIndex; i < _screens.Count; i++)
            {
                _templateForScreen.Add(FindTemplateForScreen(_screens[i]));
            }
        }

        public void DeletedScreen(int index)
        {
            // Only the match slot is removed; the caller removes the screen itself from its list.
            _templateForScreen.RemoveAt(index);
        }

        /// <summary>
        /// Get list of templates that don't appear in the list of Screens.
        /// </summary>
        /// <returns></returns>
        public IList<int> GetUnusedTemplateList()
        {
            var unusedTemplates = new List<int>();
            for (var i = 0; i < Templates.Count; i++)
            {
                // Contains scans every screen for each template, so the cost grows with screens
                // times templates.
                if (!_templateForScreen.Contains(i))
                {
                    unusedTemplates.Add(i);
                }
            }

            return unusedTemplates;
        }
    }
}
