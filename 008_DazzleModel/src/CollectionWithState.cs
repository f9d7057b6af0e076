using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using Obrotro.DeliveryServices.Clients.EnumeratorView;

namespace Dazzle.Model
{
    public class CollectionWithState<T> : INotifyPropertyChanged
    {
        readonly ObservableCollection<T> m_collection = new ObservableCollection<T>();
        ListState m_state = ListState.Empty;
        public ObservableCollection<T> Collection { get { return m_collection; } }

        public ListState State {
            get { return m_state; }
            set {
                // Raises PropertyChanged only on an actual change, so assigning the current state
                // again notifies nothing.
                if (m_state != value) {
                    m_state = value;
                    // Copying to a local means a handler removed by another thread after the null
                    // check cannot cause a null call.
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
                PropertyChangedEventHandler p1, p2 = m_propertyChanged;
                do {
                    p1 = p2;
                    // Stores the combined delegate only if no other thread replaced the field
                    // since it was read; otherwise retries, so concurrent subscriptions are never
                    // lost.
                    p2 = Interlocked.CompareExchange(ref m_propertyChanged, p1 + value, p1);
                } while (p2 != p1);
            }
            remove {
                PropertyChangedEventHandler p1, p2 = m_propertyChanged;
                do {
                    p1 = p2;
                    p2 = Interlocked.CompareExchange(ref m_propertyChanged, p1 - value, p1);
                } while (p2 != p1);
            }
        }

    }
}
