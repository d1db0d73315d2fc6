/*
 * Event arguments and a matching handler type that carry one arbitrary object to subscribers.
 */
namespace System.BOI.Common
{
    public delegate void ObjectEventHandler(object sender, ObjectEventArgs e);

    public class ObjectEventArgs : EventArgs
    {
        public object ObjectParam;

        public ObjectEventArgs(object obj)
        {
            ObjectParam = obj;
        }
    }
}
