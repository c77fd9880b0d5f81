// Stand-in for Odysseus.EL.Tree (an expression language library that no registry serves): parsed
// expression trees, kept in a bounded cache so that a repeated expression is parsed once.
using System.Collections.Generic;
using Odysseus.EL.Misc;
using Odysseus.EL.Tree.Impl;
using Odysseus.EL.Util;

namespace Odysseus.EL.Tree
{
    public class TreeStore
    {
        private readonly Builder _builder;
        private readonly Cache _cache;

        public TreeStore(Builder builder, Cache cache)
        {
            _builder = builder;
            _cache = cache;
        }

        internal Node get(string expression)
        {
            var tree = _cache.get(expression);
            if (tree == null)
            {
                tree = _builder.build(expression);
                _cache.put(expression, tree);
            }
            return tree;
        }
    }

    internal abstract class Node
    {
        public abstract object Eval(Evaluation evaluation);
    }

    /// <summary>
    /// One evaluation: the context that names variables and functions, and the EL coercion rules.
    /// </summary>
    internal class Evaluation
    {
        public Evaluation(SimpleContext context, TypeConverter converter)
        {
            Context = context;
            Converter = converter;
        }

        public SimpleContext Context { get; }
        public TypeConverter Converter { get; }

        public bool ToBool(object value) => (bool)Converter.convert(value, typeof(bool));
        public long ToLong(object value) => (long)Converter.convert(value, typeof(long));
        public double ToDouble(object value) => (double)Converter.convert(value, typeof(double));
        public string ToText(object value) => (string)Converter.convert(value, typeof(string));

        public static bool IsNumber(object value) => value != null && TypeConverterImpl.IsNumber(value.GetType());

        /// <summary>
        /// Floating point when either side is a float, a double, a decimal, or text written with a
        /// point or an exponent.
        /// </summary>
        public static bool IsFloating(object a, object b) => IsFloating(a) || IsFloating(b);

        private static bool IsFloating(object value)
        {
            var text = value as string;
            return value is float || value is double || value is decimal
                || (text != null && text.IndexOfAny(new[] { '.', 'e', 'E' }) >= 0);
        }
    }
}

namespace Odysseus.EL.Tree.Impl
{
    public class Builder
    {
        /// <summary>
        /// VARARGS lets a call pass any number of trailing arguments to a params parameter.
        /// </summary>
        public enum Feature { VARARGS }

        private readonly HashSet<Feature> _features;

        public Builder(params Feature[] features)
        {
            _features = new HashSet<Feature>(features);
        }

        internal Node build(string expression)
        {
            return new Parser(expression, _features.Contains(Feature.VARARGS)).Parse();
        }
    }

    /// <summary>
    /// Keeps up to size trees; when full, the oldest entry makes room for the new one.
    /// </summary>
    public class Cache
    {
        private readonly int _size;
        private readonly Dictionary<string, Node> _trees = new Dictionary<string, Node>();
        private readonly Queue<string> _order = new Queue<string>();

        public Cache(int size)
        {
            _size = size;
        }

        internal Node get(string expression)
        {
            lock (_trees)
            {
                Node tree;
                return _trees.TryGetValue(expression, out tree) ? tree : null;
            }
        }

        internal void put(string expression, Node tree)
        {
            lock (_trees)
            {
                if (_trees.ContainsKey(expression))
                {
                    return;
                }
                if (_trees.Count >= _size)
                {
                    _trees.Remove(_order.Dequeue());
                }
                _trees.Add(expression, tree);
                _order.Enqueue(expression);
            }
        }
    }
}
