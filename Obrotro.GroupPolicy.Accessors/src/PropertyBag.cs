using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace Obrotro.GroupPolicy.Accessors
{
    /// <summary>
    /// This class provides a way to store an arbitrary collection of properties in an object. 
    /// The primary method for account for properties in this object is the Set and Get functions.
    /// </summary>
    public class PropertyBag : INotifyPropertyChanged
    {
        /// <summary>
        /// Sender passed to PropertyChanged handlers.
        /// </summary>
        object _owner;
        /// <summary>
        /// PropertyCollection is a Hashtable, so the indexer returns null for a missing name
        /// instead of throwing.
        /// </summary>
        private readonly PropertyCollection _propertyCollection = new PropertyCollection();

        /// <summary>
        /// The constructor for a PropertyBag can optionally set an "owning" object that defines the object signaled in PropertyChanged events.
        /// </summary>
        /// <param name="owner">The owner of this instance.</param>
        public PropertyBag(object owner)
        {
            // Without an owner, the bag itself is reported as the sender.
            _owner = owner ?? this;
        }

        /// <summary>
        /// Set a value for a given property in the PropertyBag. 
        /// If the value does not match the value currently contained in the PropertyBag, the PropertyChanged event will be signaled.
        /// </summary>
        /// <typeparam name="T">The type of value.</typeparam>
        /// <param name="name">The name of this property.</param>
        /// <param name="value">The value to be stored for the property.</param>
        public void Set<T>(string name, T value)
        {
            // Public callers always raise PropertyChanged when the value changes.
            Set(name, value, true);
        }

        /// <summary>
        /// Internal callers can store a value without notifying, for example during a bulk load.
        /// </summary>
        internal void Set<T>(string name, T value, bool emitChangeEvent)
        {
            var currentValue = _propertyCollection[name];
            var newValue = (object)value;
            // A value is stored only when it differs. Two nulls count as equal and are left alone.
            // Setting null over a value stores null, and the name stays present for ContainsKey.
            if ((currentValue != null && !currentValue.Equals(value)) || ((newValue != null) && !value.Equals(currentValue)))
            {
                _propertyCollection[name] = value;
                if (emitChangeEvent)
                    OnPropertyChanged(name);
            }
        }

        /// <summary>
        /// Returns the stored value in the PropertyBag for the given property. 
        /// </summary>
        /// <typeparam name="T">The type of the value.</typeparam>
        /// <param name="name">The name of this property.</param>
        /// <returns>The value stored for this property.</returns>
        /// <exception cref="System.InvalidCastException">Thrown if 'value' cannot be cast to 'T'.</exception>
        public T Get<T>(string name)
        {
            var val = _propertyCollection[name];
            // An absent name and a stored null both give default(T): 0, false or null.
            if (val == null)
                return default(T);
            // Unboxing needs the exact stored type. An int read as long throws
            // InvalidCastException.
            return (T) val;
        }

        /// <summary>
        /// Determines whether a property is present in this PropertyBag.
        /// </summary>
        /// <param name="name">The name of this property.</param>
        /// <returns>'true', if the property is in this PropertyBag; otherwise, 'false'.</returns>
        public bool ContainsKey(string name)
        {
            return _propertyCollection.ContainsKey(name);
        }

        /// <summary>
        /// A public enumerable for the keys (names) of the properties stored in this bag
        /// </summary>
        /// <remarks>
        /// foreach( var k in bag.Keys ) { ... }
        /// </remarks>
        public ICollection Keys
        {
            get { return _propertyCollection.Keys; }
        }

        /// <summary>
        /// Notifies the change of a property value. Emits a PropertyChanged event.
        /// </summary>
        /// <param name="name">The name of this property.</param>
        protected virtual void OnPropertyChanged(string name)
        {
            // Copying to a local keeps the null check and the call on the same delegate if a
            // handler unsubscribes in between.
            var handler = PropertyChanged;
            if (handler != null)
                handler(_owner, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Notification event for the PropertyBag. 
        /// This event is raised each time that an element inside the collection changes.
        /// </summary>
        /// <remarks>
        /// Each time a value in the collection is changed ('Set'), this event is emitted with the 'name' of the property that changed.
        /// </remarks>
        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// Parameters associated with a "PropertiesChanged" notification. 
    /// The event arguments expose a collection of properties that have been changed in the bag at the time the notification was raised.
    /// </summary>
    public class PropertyChangeCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// A collection of property names that were changed at the time that PropertiesChanged is emitted.
        /// </summary>
        public IEnumerable<string> PropertiesChanged { get; internal set; }
    }
}
