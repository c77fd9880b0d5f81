// Stand-in for Odysseus.EL (an expression language library that no registry serves): the factory
// that parses expressions through a TreeStore and coerces their values with a TypeConverter.
using System;
using Javax.EL;
using Odysseus.EL.Misc;
using Odysseus.EL.Tree;
using Odysseus.EL.Tree.Impl;
using Odysseus.EL.Util;

namespace Odysseus.EL
{
    public class ExpressionFactoryImpl : ExpressionFactory
    {
        private readonly TreeStore _store;
        private readonly TypeConverter _converter;

        public ExpressionFactoryImpl()
            : this(new TreeStore(new Builder(Builder.Feature.VARARGS), new Cache(1000)), new TypeConverterImpl())
        {
        }

        public ExpressionFactoryImpl(TreeStore store, TypeConverter converter)
        {
            _store = store;
            _converter = converter;
        }

        public SimpleContext createContext()
        {
            return new SimpleContext();
        }

        public override ValueExpression createValueExpression(ELContext context, string expression, Type expectedType)
        {
            // The context argument is unused: functions and variables are looked up in the context
            // given to getValue, whereas Odysseus.EL binds them from this context when the
            // expression is created.
            return new TreeValueExpression(_store.get(expression), _converter, expectedType);
        }

        public override ValueExpression createValueExpression(object instance, Type expectedType)
        {
            return new ObjectValueExpression(_converter.convert(instance, expectedType));
        }

        private class TreeValueExpression : ValueExpression
        {
            private readonly Node _tree;
            private readonly TypeConverter _converter;
            private readonly Type _expectedType;

            public TreeValueExpression(Node tree, TypeConverter converter, Type expectedType)
            {
                _tree = tree;
                _converter = converter;
                _expectedType = expectedType;
            }

            public override object getValue(ELContext context)
            {
                var simpleContext = context as SimpleContext ?? new SimpleContext();
                return _converter.convert(_tree.Eval(new Evaluation(simpleContext, _converter)), _expectedType);
            }
        }

        private class ObjectValueExpression : ValueExpression
        {
            private readonly object _value;

            public ObjectValueExpression(object value)
            {
                _value = value;
            }

            public override object getValue(ELContext context)
            {
                return _value;
            }
        }
    }
}
