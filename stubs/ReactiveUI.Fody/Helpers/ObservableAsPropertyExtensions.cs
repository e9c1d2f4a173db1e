// Stands in for ReactiveUI.Fody.Helpers' ObservableAsPropertyExtensions.
using System;
using System.Linq.Expressions;
using System.Reactive.Concurrency;
using System.Reflection;

namespace ReactiveUI.Fody.Helpers
{
    public static class ObservableAsPropertyExtensions
    {
        /// <summary>
        /// Turns the observable into the value of an [ObservableAsProperty] property: the helper is stored in the
        /// field "$" + property name that the weaver adds, which the woven getter reads.
        /// </summary>
        public static ObservableAsPropertyHelper<TRet> ToPropertyEx<TObj, TRet>(this IObservable<TRet> item, TObj source,
            Expression<Func<TObj, TRet>> property, TRet initialValue = default, bool deferSubscription = false,
            IScheduler scheduler = null)
            where TObj : class, IReactiveObject
        {
            var result = item.ToProperty(source, property, initialValue, deferSubscription, scheduler);
            var propertyInfo = (PropertyInfo)((MemberExpression)property.Body).Member;
            var field = propertyInfo.DeclaringType.GetField("$" + propertyInfo.Name, BindingFlags.Instance | BindingFlags.NonPublic)
                ?? throw new InvalidOperationException($"{propertyInfo.DeclaringType}.{propertyInfo.Name} is not woven as an [ObservableAsProperty].");
            field.SetValue(source, result);
            return result;
        }
    }
}
