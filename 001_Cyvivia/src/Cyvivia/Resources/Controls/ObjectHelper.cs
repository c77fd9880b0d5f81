/*
 * Walks an object graph depth-first and runs an action on each node before its children. A node's
 * children are its elements if it is IEnumerable, then every non-null result of each child
 * selector. The generic overloads narrow to the core one: one ignores the context, one skips nodes
 * not of TObject. Visited nodes are not tracked, so an object reached by two paths is handled
 * twice, and a string node also yields its characters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Cyvivia.Resources.Controls
{
    public static class ObjectHelper
    {
        public static void ExecuteRecursive(object item, Action<object> execute, params Func<object, object>[] childSelectors)
        {
            // Passes a null context, which the wrapped action ignores.
            ExecuteRecursive<object, object>(item, null, (c, i) => { execute(i); }, childSelectors);
        }

        public static void ExecuteRecursive<TObject>(object item, Action<TObject> execute, params Func<object, object>[] childSelectors)
        {
            ExecuteRecursive<object, TObject>(item, null, (c, i) => { execute(i); }, childSelectors);
        }

        public static void ExecuteRecursive<TContext, TObject>(object item, TContext context, Action<TContext, TObject> execute, params Func<object, object>[] childSelectors)
        {
            ExecuteRecursive<TContext>(item, context, (c, i) =>
            {
                // The is test also skips null nodes, so execute never gets null here.
                if (i is TObject)
                    execute(c, (TObject)i);
            }, childSelectors);
        }

        public static void ExecuteRecursive<TContext>(object item, TContext context, Action<TContext, object> execute, params Func<object, object>[] childSelectors)
        {
            execute(context, item);

            // Runs for any enumerable, including collections a selector already returned, so a
            // selector result that is a collection has its elements walked.
            if (item is IEnumerable)
                foreach (var i in item as IEnumerable)
                    ExecuteRecursive(i, context, execute, childSelectors);

            // Every selector is applied to every node; a selector returns null for types it does
            // not handle, and the Where drops those.
            if (childSelectors != null)
                foreach (var c in childSelectors.Select(x => x(item)).Where(x => x != null))
                    ExecuteRecursive(c, context, execute, childSelectors);
        }
    }
}
