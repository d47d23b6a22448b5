/*
 * Generic contracts for running a transaction on a product, for holding a transaction, and for
 * adapting to an object.
 */
namespace Veltafen
{
    public interface ITransactionHolder<T>
    {
        ITransaction<T> GetTransaction();
    }

    public interface ITransaction<T>
    {
        void Transaction(T product);
    }

    public interface IAdapter<T>
    {
        T GetObject();
    }
}
