namespace RalneDex.Common.Pool
{
    /// <summary>
    /// The pool an IPoolableGameObject is taken from.
    /// </summary>
    public class ObjectPool
    {
    }
}
