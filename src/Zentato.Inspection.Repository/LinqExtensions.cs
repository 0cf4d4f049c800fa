/*
 * Sorts sequences by properties named in strings, so sort keys can arrive as text. Each method
 * finds the public property by reflection and builds an x => x.Property lambda. It then invokes
 * the matching generic OrderBy, ThenBy or Descending method of Enumerable or Queryable. The
 * IQueryable methods pass the expression tree so the provider can translate it, while the
 * IEnumerable overload compiles it to a delegate. OrderByBatch handles a comma-separated list of
 * keys; the single-key methods apply one step each.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Zentato.Inspection.Repository
{
    internal static class LinqExtensions
    {
        /// <summary>
        /// The match is exact and case-sensitive over public properties; an unknown name throws an
        /// ArgumentException whose message is the literal text name.
        /// </summary>
        private static PropertyInfo GetPropertyInfo(Type objType, string name)
        {
            var properties = objType.GetProperties();
            var propertyInfo = properties.FirstOrDefault(p => p.Name == name);
            if (propertyInfo == null)
            {
                throw new ArgumentException("name");
            }
            return propertyInfo;
        }

        /// <summary>
        /// The untyped Lambda call infers Func&lt;T, TProperty&gt; from the property's type, which
        /// is why callers pass that same type as the second generic argument to MakeGenericMethod.
        /// </summary>
        private static LambdaExpression GetOrderExpression(Type objType, PropertyInfo pi)
        {
            var paramterExpression = Expression.Parameter(objType);
            var orderByProperty = Expression.PropertyOrField(paramterExpression, pi.Name);
            var lambdaExpression = Expression.Lambda(orderByProperty, paramterExpression);
            return lambdaExpression;
        }

        public static IEnumerable<T> OrderByBatch<T>(this IEnumerable<T> query, string name)
        {

            int count = 0;
            // Keys are comma-separated and a leading minus means descending: "-D_CreateTime,
            // C_Name" gives OrderByDescending on D_CreateTime, then ThenBy on C_Name.
            string[] orderby = name.Split(',');
            foreach (var item in orderby)
            {
                string OrderName = (count++ > 0) ? "ThenBy" : "OrderBy";
                // The minus is checked before Trim, so it must be the key's first character; "
                // -C_Name" is trimmed to "-C_Name", which no property matches, and GetPropertyInfo
                // throws.
                if (item.StartsWith("-"))
                {
                    OrderName += "Descending";
                    name = item.Substring(1);
                }
                else { name = item; }
                name = name.Trim();

                var propertyInfo = GetPropertyInfo(typeof(T), name);
                var orderExpression =
                    GetOrderExpression(typeof(T), propertyInfo);
                var typeArguments = new Type[] { typeof(T), propertyInfo.PropertyType };

                // Filtering on two parameters picks the overload that takes only the source and
                // the key selector, passing over the three-parameter overloads that also take a
                // comparer.
                MethodInfo orderByMethodInfo
       = typeof(Enumerable).GetMethods().FirstOrDefault(
          mt => mt.Name == OrderName && mt.GetParameters().Length == 2);

                var orderGenericMethod = orderByMethodInfo.MakeGenericMethod(typeArguments);
                // The Enumerable overload wants a Func, so the lambda is compiled; reassigning
                // query lets the next key call ThenBy on the ordered result.
                query = (IOrderedEnumerable<T>)orderGenericMethod.Invoke(null, new object[] { query, orderExpression.Compile() });
            }
         
          
            return query;
        }
        public static IQueryable<T> OrderByBatch<T>(this IQueryable<T> query, string name)
        {

            int count = 0;
            string[] orderby = name.Split(',');
            foreach (var item in orderby)
            {
                string OrderName = (count++ > 0) ? "ThenBy" : "OrderBy";
                if (item.StartsWith("-"))
                {
                    OrderName += "Descending";
                    name = item.Substring(1);
                }
                else { name = item; }
                name = name.Trim();

                var propertyInfo = GetPropertyInfo(typeof(T), name);
                var orderExpression =
                    GetOrderExpression(typeof(T), propertyInfo);
                var typeArguments = new Type[] { typeof(T), propertyInfo.PropertyType };

                MethodInfo orderByMethodInfo
       = typeof(Queryable).GetMethods().FirstOrDefault(
          mt => mt.Name == OrderName && mt.GetParameters().Length == 2);

                var orderGenericMethod = orderByMethodInfo.MakeGenericMethod(typeArguments);
                // Queryable takes the uncompiled expression tree, so the sort stays part of the
                // provider's query rather than running in memory.
                query = (IOrderedQueryable<T>)orderGenericMethod.Invoke(null, new object[] { query, orderExpression });
            }


            return query;
        }
        public static IQueryable<T> OrderBy<T>(this IQueryable<T> query, string name)
        {
            //排序的表达式
            var propertyInfo = GetPropertyInfo(typeof(T), name);
            var orderExpression =
                GetOrderExpression(typeof(T), propertyInfo);

            var typeArguments = new Type[] { typeof(T), propertyInfo.PropertyType };

            MethodInfo orderByMethodInfo
                = typeof(Queryable).GetMethods().FirstOrDefault(
                   m => m.Name == "OrderBy" && m.GetParameters().Length == 2);

            //创建泛型方法

            var orderGenericMethod = orderByMethodInfo.MakeGenericMethod(typeArguments);

            var result = orderGenericMethod.Invoke(null, new object[] { query, orderExpression });

            return (IQueryable<T>)result;
        }

        /// <summary>
        /// Queryable.ThenBy's first parameter is IOrderedQueryable&lt;T&gt;, so query must already
        /// be ordered at run time; otherwise Invoke throws an ArgumentException.
        /// </summary>
        public static IQueryable<T> ThenBy<T>(this IQueryable<T> query, string name)
        {
            var propertyInfo = GetPropertyInfo(typeof(T), name);
            var orderExpression =
                GetOrderExpression(typeof(T), propertyInfo);

            var typeArguments = new Type[] { typeof(T), propertyInfo.PropertyType };
            MethodInfo orderByMethodInfo
                = typeof(Queryable).GetMethods().FirstOrDefault(
                   m => m.Name == "ThenBy" && m.GetParameters().Length == 2);

            var orderGenericMethod = orderByMethodInfo.MakeGenericMethod(typeArguments);
            var result = orderGenericMethod.Invoke(null, new object[] { query, orderExpression });
            return (IQueryable<T>)result;
        }

        public static IQueryable<T> OrderByDescending<T>(this IQueryable<T> query, string name)
        {
            var propertyInfo = GetPropertyInfo(typeof(T), name);
            var orderExpression =
                GetOrderExpression(typeof(T), propertyInfo);

            MethodInfo orderByMethodInfo
                = typeof(Queryable).GetMethods().FirstOrDefault(
                   m => m.Name == "OrderByDescending" && m.GetParameters().Length == 2);

            var typeArguments = new Type[] { typeof(T), propertyInfo.PropertyType };
            var orderGenericMethod = orderByMethodInfo.MakeGenericMethod(typeArguments);
            var result = orderGenericMethod.Invoke(null, new object[] { query, orderExpression });
            return (IQueryable<T>)result;
        }

        /// <summary>
        /// Like ThenBy, this needs a query already ordered by OrderBy or OrderByDescending.
        /// </summary>
        public static IQueryable<T> ThenByDescending<T>(this IQueryable<T> query, string name)
        {

            var propertyInfo = GetPropertyInfo(typeof(T), name);
            var orderExpression =
                GetOrderExpression(typeof(T), propertyInfo);

            MethodInfo orderByMethodInfo
                = typeof(Queryable).GetMethods().FirstOrDefault(
                   m => m.Name == "ThenByDescending" && m.GetParameters().Length == 2);

            var typeArguments = new Type[] { typeof(T), propertyInfo.PropertyType };
            var orderGenericMethod = orderByMethodInfo.MakeGenericMethod(typeArguments);
            var result = orderGenericMethod.Invoke(null, new object[] { query, orderExpression });
            return (IQueryable<T>)result;
        }
    }
}
