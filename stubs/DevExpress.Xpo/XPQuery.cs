// Stand-in for DevExpress XPO LINQ (not served by any registry): queries over the stored objects of a class.
// Member access inside the query is null-safe, as SQL is: a null link in a.B.C gives null (or false, 0).
using System.Collections;
using System.Linq.Expressions;

namespace DevExpress.Xpo
{
    internal interface IQueryRoot
    {
        IQueryable Objects();
    }

    public class XPQuery<T> : IOrderedQueryable<T>, IQueryRoot
    {
        readonly Session session;

        public XPQuery(Session session) : this(session, null) { }

        internal XPQuery(Session session, Expression expression)
        {
            this.session = session;
            Expression = expression ?? Expression.Constant(this);
        }

        public Type ElementType => typeof(T);
        public Expression Expression { get; }
        public IQueryProvider Provider => new QueryProvider(session);

        /// <summary>
        /// The query runs with LINQ to Objects over an in-memory list of the stored objects, rather
        /// than being translated to SQL for the data store as XPO's own XPQuery is.
        /// </summary>
        IQueryable IQueryRoot.Objects() => session.Stored(typeof(T)).Cast<T>().ToList().AsQueryable();

        public IEnumerator<T> GetEnumerator() => Provider.Execute<IEnumerable<T>>(Expression).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    internal sealed class QueryProvider : IQueryProvider
    {
        readonly Session session;
        public QueryProvider(Session session) { this.session = session; }

        public IQueryable<TElement> CreateQuery<TElement>(Expression expression) => new XPQuery<TElement>(session, expression);

        public IQueryable CreateQuery(Expression expression) =>
            (IQueryable)Activator.CreateInstance(typeof(XPQuery<>).MakeGenericType(expression.Type.GetGenericArguments().Last()),
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new object[] { session, expression }, null);

        public TResult Execute<TResult>(Expression expression)
        {
            var body = new NullSafe().Visit(new RootReplacer().Visit(expression));
            if (body.Type != typeof(TResult)) body = Expression.Convert(body, typeof(TResult));
            return Expression.Lambda<Func<TResult>>(body).Compile()();
        }

        public object Execute(Expression expression) => Execute<object>(expression);

        sealed class RootReplacer : ExpressionVisitor
        {
            protected override Expression VisitConstant(ConstantExpression node) =>
                node.Value is IQueryRoot root ? Expression.Constant(root.Objects()) : node;
        }

        sealed class NullSafe : ExpressionVisitor
        {
            static bool Guarded(Expression e) =>
                e != null && !e.Type.IsValueType && e is not ConstantExpression && e is not ParameterExpression;

            static Expression Guard(Expression target, Expression access) =>
                Expression.Condition(Expression.Equal(target, Expression.Constant(null, target.Type)), Expression.Default(access.Type), access);

            protected override Expression VisitMember(MemberExpression node)
            {
                var target = Visit(node.Expression);
                var access = node.Update(target);
                return Guarded(target) ? Guard(target, access) : access;
            }

            // A value read through a null link and converted to a nullable type is null, as in SQL.
            protected override Expression VisitUnary(UnaryExpression node)
            {
                if (node.NodeType == ExpressionType.Convert && Nullable.GetUnderlyingType(node.Type) != null && node.Operand is MemberExpression member)
                {
                    var target = Visit(member.Expression);
                    if (Guarded(target)) return Guard(target, Expression.Convert(member.Update(target), node.Type));
                }
                return base.VisitUnary(node);
            }

            protected override Expression VisitMethodCall(MethodCallExpression node)
            {
                var target = Visit(node.Object);
                var call = node.Update(target, Visit(node.Arguments));
                return Guarded(target) && call.Type != typeof(void) && !typeof(IQueryable).IsAssignableFrom(target.Type) ? Guard(target, call) : call;
            }
        }
    }

    public static class XPQueryExtensions
    {
        public static XPQuery<T> Query<T>(this Session session) => new XPQuery<T>(session);

        /// <summary>
        /// These run synchronously and ignore the cancellation token, returning an already
        /// completed task, unlike XPO's async extensions, which query the data store asynchronously
        /// and observe cancellation.
        /// </summary>
        public static Task<List<T>> ToListAsync<T>(this IQueryable<T> query, CancellationToken cancellationToken = default) => Task.FromResult(query.ToList());
        public static Task<T> FirstOrDefaultAsync<T>(this IQueryable<T> query, CancellationToken cancellationToken = default) => Task.FromResult(query.FirstOrDefault());
        public static Task<T> FirstOrDefaultAsync<T>(this IQueryable<T> query, Expression<Func<T, bool>> predicate, CancellationToken cancellationToken = default) => Task.FromResult(query.FirstOrDefault(predicate));
        public static Task<bool> AnyAsync<T>(this IQueryable<T> query, Expression<Func<T, bool>> predicate, CancellationToken cancellationToken = default) => Task.FromResult(query.Any(predicate));
        public static Task<int> CountAsync<T>(this IQueryable<T> query, CancellationToken cancellationToken = default) => Task.FromResult(query.Count());
        public static Task<decimal> SumAsync<T>(this IQueryable<T> query, Expression<Func<T, decimal>> selector, CancellationToken cancellationToken = default) => Task.FromResult(query.Sum(selector));
        public static Task<TResult> MaxAsync<T, TResult>(this IQueryable<T> query, Expression<Func<T, TResult>> selector, CancellationToken cancellationToken = default) => Task.FromResult(query.Max(selector));
        public static Task<T> MaxAsync<T>(this IQueryable<T> query, CancellationToken cancellationToken = default) => Task.FromResult(query.Max());
    }
}
