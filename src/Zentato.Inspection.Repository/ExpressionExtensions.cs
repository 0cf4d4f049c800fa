/*
 * Joins two predicate lambdas into one with AndAlso or OrElse, so filter conditions can be built
 * up piece by piece. Combine creates one fresh parameter and uses ReplaceExpressionVisitor to
 * rewrite each body onto it. It then wraps the joined bodies in a new lambda.
 */
using System;
using System.Linq.Expressions;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// 表达式树扩展
    /// </summary>
    public static class ExpressionExtensions
    {
        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> first,Expression<Func<T,bool>> second)
        {
            return Combine(first, second, Expression.AndAlso);
        }

        public static Expression<Func<T,bool>> Or<T>(this Expression<Func<T, bool>> first, Expression<Func<T, bool>> second)
        {
            return Combine(first, second, Expression.OrElse);
        }

        private static Expression<Func<T,bool>> Combine<T>(this Expression<Func<T,bool>> expr1, Expression<Func<T,bool>> expr2,
            Func<Expression,Expression,BinaryExpression> func)
        {
            //创建一个参数
            ParameterExpression parameter = Expression.Parameter(typeof(T));

            //把之前的表达式中的参数替换成同一个参数
            ReplaceExpressionVisitor visitor = new ReplaceExpressionVisitor(expr1.Parameters[0], parameter);
            //把两个主体合并在一起
            Expression left = visitor.Visit(expr1.Body);
            // Each input lambda has its own ParameterExpression; if both bodies were not moved
            // onto the shared one, the result would refer to a parameter outside its scope and
            // fail when compiled or translated by a query provider.
            visitor = new ReplaceExpressionVisitor(expr2.Parameters[0], parameter);
            Expression right = visitor.Visit(expr2.Body);
            return Expression.Lambda<Func<T, bool>>(func(left, right), new ParameterExpression[] { parameter });
        }

        private class ReplaceExpressionVisitor:ExpressionVisitor
        {
            private readonly Expression _oldValue;
            private readonly Expression _newValue;

            public ReplaceExpressionVisitor(Expression oldValue, Expression newValue)
            {
                _oldValue = oldValue;
                _newValue = newValue;
            }

            /// <summary>
            /// Nodes are compared by reference, so only the exact parameter instance being replaced
            /// is swapped, and a replaced node is returned without visiting anything below it.
            /// </summary>
            public override Expression Visit(Expression node)
            {
                //只替换 oldValue 使用 newValue
                if (node== _oldValue)
                {
                    return _newValue;
                }
                return base.Visit(node);
            }
           
        }



    }
}
