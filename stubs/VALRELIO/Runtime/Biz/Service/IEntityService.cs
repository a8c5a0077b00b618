// 替身（stubs/）：VALRELIO 运行时的实体服务接口，见 ServiceFactory.cs。
// Stand-in for the VALRELIO runtime's entity service, which no registry serves.
using System;
using System.Collections.Generic;

namespace VALRELIO.Runtime.Biz.Service
{
    /// <summary>
    /// 实体服务：各服务共有的实体方法
    /// </summary>
    public interface IEntityService<T>
    {
        /// <summary>
        /// 新增实体并赋予新ID，返回新增个数
        /// </summary>
        int InsertEntity(T entity);

        /// <summary>
        /// 按ID保存调用方所设的字段，返回修改个数
        /// </summary>
        int SaveChanges(T entity);

        /// <summary>
        /// 按条件获取实体列表
        /// </summary>
        IList<T> GetEntityList(Func<T, bool> criteria);

        /// <summary>
        /// 按ID删除实体，返回删除个数
        /// </summary>
        int DeleteEntity(long id);
    }
}
