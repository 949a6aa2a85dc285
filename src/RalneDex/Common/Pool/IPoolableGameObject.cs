using RalneDex.Common.Pool;

namespace RalneDex.Common.Pool
{
    public interface IAddtiveObject
    {
        /// <summary>
        /// 检查当前状态是否可以被连击
        /// 内部检查是否已经存在并且在生命周期内
        /// </summary>
        void CheckCanAddtive();
        /// <summary>
        /// 关键点是数据是累加的
        /// 视图是覆盖的 全局来看是累加的
        /// 比如，连击情况下显示的是当前显示的伤害值之和
        /// </summary>
        /// <param name="times"></param>
        void Addtive(int times);
        void Reset();
    }

    /// <summary>
    /// Objects managed by ObjectPool. TakeFromPool receives the owning pool and the id the object
    /// holds there.
    /// </summary>
    public interface IPoolableGameObject
    {

        void Initial();
        void BackToPool();
        void TakeFromPool(ObjectPool pool, int currentPoolObjectId);
    }
}
