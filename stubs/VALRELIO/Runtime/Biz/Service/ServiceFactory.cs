// 替身（stubs/）：VALRELIO 运行时的服务工厂。该运行时是厂商自有的，没有包源提供，
// 此处为其小型可用替代，只含本项目调用的成员。
// Stand-in for the VALRELIO runtime's ServiceFactory, which no registry serves.
using System;
using System.Collections.Generic;

namespace VALRELIO.Runtime.Biz.Service
{
    /// <summary>
    /// 服务工厂：按接口类型登记与获取服务
    /// </summary>
    public static class ServiceFactory
    {
        private static readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        /// <summary>
        /// 登记接口 T 的服务实例
        /// </summary>
        public static void Register<T>(T service)
        {
            lock (_services)
            {
                _services[typeof(T)] = service;
            }
        }

        /// <summary>
        /// 获取接口 T 的服务实例
        /// </summary>
        public static T GetService<T>()
        {
            lock (_services)
            {
                return (T)_services[typeof(T)];
            }
        }
    }
}
