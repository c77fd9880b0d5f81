/*
 * Evaluates a template's match expression as a boolean against one screen. Match stores the screen
 * reader in a thread-local slot, wraps the expression in ${...}, and evaluates it with a shared,
 * lazily built expression factory whose context has the Verify functions mapped in. Those
 * functions read the screen through that slot. Verify.reset runs first, so locations recorded by
 * an earlier evaluation on the same thread are cleared before the new one starts.
 */
using System.Threading;
using Odysseus.EL;
using Odysseus.EL.Misc;
using Odysseus.EL.Tree;
using Odysseus.EL.Tree.Impl;
using Odysseus.EL.Util;
using Dorvoza.Screen;

namespace Dorvoza.Template.Find
{
    public class TemplateMatcher
    {
        internal static readonly ThreadLocal<ScreenReader> MyScreenReader = new ThreadLocal<ScreenReader>();

        private static volatile ExpressionFactoryImpl _expressionFactory;

        private static readonly object FactoryLock = new object();

        private static ExpressionFactoryImpl ExpressionFactory
        {
            get
            {
                // Lazy creation under a lock; the context is built alongside the factory, so
                // _context is only valid after ExpressionFactory has been read.
                if (_expressionFactory == null)
                {
                    lock (FactoryLock)
                    {
                        if (_expressionFactory == null)
                        {
                            // Parsed expression trees are kept in a cache sized 1000, so
                            // expressions that repeat across calls are not parsed again.
                            var treeStore = new TreeStore(new Builder(Builder.Feature.VARARGS), new Cache(1000));
                            TypeConverter customTypeConverter = new CustomTypeConverter();
                            var factory = new ExpressionFactoryImpl(treeStore, customTypeConverter);

                            var context = factory.createContext();

                            Verify.MapInContext(context);

                            _context = context;
                            // The factory is published after _context, so a thread that sees a
                            // non-null volatile factory without taking the lock also sees the
                            // context.
                            _expressionFactory = factory;
                        }
                    }
                }
                return _expressionFactory;
            }
        }

        private static SimpleContext _context;

        public static bool Match(IScreenData screenData, string expr)
        {
            return Match(new ScreenReader(screenData), expr);
        }

        public static bool Match(ScreenReader screenReader, string expr)
        {
            Verify.reset();

            MyScreenReader.Value = screenReader;

            var result = false;
            if (string.IsNullOrEmpty(expr))
                return result;

            // Example: orderMatch('MENU','F3') becomes ${orderMatch('MENU','F3')}, which calls
            // Verify.orderMatch against the reader stored above.
            if (System.Convert.ToBoolean(ExpressionFactory.createValueExpression(_context, Preprocess(expr), typeof (bool)).getValue(_context)))
            {
                result = true;
            }
            MyScreenReader.Value = null;
            return result;
        }

        public static string Preprocess(string expr)
        {
            var sb = new System.Text.StringBuilder(expr);
            sb.Insert(0, "${");
            sb.Append('}');
            return sb.ToString();
        }
    }
}
