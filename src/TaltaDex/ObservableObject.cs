using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace TaltaDex
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged for the properties set through SetProperty
    /// or named by the caller.
    /// </summary>
    public class ObservableObject : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Stores the value and raises the change only when it differs from the stored one.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void NotifyOfPropertyChange(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        public void NotifyOfPropertyChange<T>(Expression<Func<T>> property)
        {
            OnPropertyChanged(((MemberExpression)property.Body).Member.Name);
        }

        public virtual void Dispose()
        {
        }
    }
}
