/*
 * Console host for the trust-management services: Main registers the platform and relation
 * services over the data file named by the second argument, then opens the internal and external
 * contracts as BasicHttpBinding endpoints under the base address in the first, and blocks until
 * the process is killed.
 */
using System;
using System.ServiceModel;
using System.Threading;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Services.TrustManagement.DistributedServices;
using VALRELIO.Services.TrustManagement.Services;

namespace VALRELIO.Services.TrustManagement
{
    /// <summary>
    /// 信任管理服务宿主（代替 IIS 的 .svc）
    /// 用法：VALRELIO.Services.TrustManagement.exe 基地址 数据文件，例如 http://127.0.0.1:8081 TrustData.xml
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Registering first puts the services in place before any endpoint can take a request.
            JoinServices(args[1]);
            Open(typeof(PlatformContract), typeof(IPlatformContract), args[0] + "/WebService/Trust/PlatformInternalService.svc");
            Open(typeof(PlatformExternalContract), typeof(IPlatformExternalContract), args[0] + "/WebService/Trust/PlatformExternalService.svc");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// 在数据文件上创建平台与平台关系服务，并登记到 ServiceFactory
        /// </summary>
        /// <param name="dataPath"></param>
        public static void JoinServices(string dataPath)
        {
            XmlEntityStore store = new XmlEntityStore(dataPath);
            // Both services share one store, so platforms and relations live in the same data
            // file.
            ServiceFactory.Register<IPlatformService>(new PlatformService(store));
            ServiceFactory.Register<IPlatformRelationService>(new PlatformRelationService(store));
        }

        private static void Open(Type serviceType, Type contractType, string address)
        {
            ServiceHost host = new ServiceHost(serviceType);
            host.AddServiceEndpoint(contractType, new BasicHttpBinding(), address);
            host.Open();
            // HostTests wait for this line, once per endpoint, before calling the host.
            Console.WriteLine("Listening on " + address);
        }
    }
}
