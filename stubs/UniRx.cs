// Stand-in for UniRx: the observable, subject and reactive property that the scripts use, nothing more.
using System;
using System.Collections.Generic;

namespace UniRx
{
    public interface IObservable<T>
    {
        void Subscribe(Action<T> onNext);
    }

    public class Subject<T> : IObservable<T>
    {
        Action<T> _observers;
        public void OnNext(T value) => _observers?.Invoke(value);
        public void Subscribe(Action<T> onNext) => _observers += onNext;
    }

    /// <summary>A subscriber gets the current value first, then each change to a new value.</summary>
    public class ReactiveProperty<T> : IObservable<T>
    {
        T _value;
        Action<T> _observers;
        public ReactiveProperty() { }
        public ReactiveProperty(T initialValue) => _value = initialValue;
        public T Value
        {
            get => _value;
            set
            {
                if (EqualityComparer<T>.Default.Equals(_value, value)) return;
                _value = value;
                _observers?.Invoke(value);
            }
        }
        public void Subscribe(Action<T> onNext)
        {
            onNext(_value);
            _observers += onNext;
        }
    }

    public static class Observable
    {
        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            var filtered = new Subject<T>();
            source.Subscribe(value => { if (predicate(value)) filtered.OnNext(value); });
            return filtered;
        }
    }
}
