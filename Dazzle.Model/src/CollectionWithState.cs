/*
 * Keeps an observable list of items together with a ListState value, so bindings can watch both
 * the items and the state. Setting State raises PropertyChanged with the name "State", but only
 * when the value differs. Handlers are added and removed without locks, using a compare-and-swap
 * loop, so concurrent subscriptions are not lost.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using Obrotro.DeliveryServices.Clients.EnumeratorView;

namespace Dazzle.Model
{
    public class CollectionWithState<T> : INotifyPropertyChanged
    {
        readonly ObservableCollection<T> m_collection = new ObservableCollection<T>();
        /// <summary>
        /// A new instance reports Empty until a caller assigns another state.
        /// </summary>
        ListState m_state = ListState.Empty;
        public ObservableCollection<T> Collection { get { return m_collection; } }

        public ListState State {
            get { return m_state; }
            set {
                // Assigning the current value again raises no event.
                if (m_state != value) {
                    m_state = value;
                    // Reading the field into a local once means a handler removed by another
                    // thread between the null check and the call cannot cause a null invocation.
                    PropertyChangedEventHandler handler = m_propertyChanged;
                    if (handler != null) {
                        handler(this, new PropertyChangedEventArgs("State"));
                    }
                }
            }
		}

        PropertyChangedEventHandler m_propertyChanged;
		public event PropertyChangedEventHandler PropertyChanged {
            add {
                PropertyChangedEventHandler last, current = m_propertyChanged;
                do {
                    last = current;
                    // If another thread changed the field after it was read, CompareExchange
                    // returns that newer delegate, which differs from last, so the loop retries
                    // the combine on top of it.
                    current = Interlocked.CompareExchange(ref m_propertyChanged, last + value, last);
                } while (current != last);
            }
            remove {
                PropertyChangedEventHandler last, current = m_propertyChanged;
                do {
                    last = current;
                    // Same retry loop as add, but it removes value from whatever delegate is
                    // current at the moment of the swap.
                    current = Interlocked.CompareExchange(ref m_propertyChanged, last - value, last);
                } while (current != last);
            }
        }

    }
}
