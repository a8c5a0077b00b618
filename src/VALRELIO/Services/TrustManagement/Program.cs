using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Services.TrustManagement.Services;

namespace VALRELIO.Services.TrustManagement
{
    /// <summary>
    /// 信任管理服务宿主
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// 在数据文件上创建平台与平台关系服务，并登记到 ServiceFactory
        /// </summary>
        /// <param name="dataPath"></param>
        public static void JoinServices(string dataPath)
        {
            XmlEntityStore store = new XmlEntityStore(dataPath);
            ServiceFactory.Register<IPlatformService>(new PlatformService(store));
            ServiceFactory.Register<IPlatformRelationService>(new PlatformRelationService(store));
        }
    }
}
