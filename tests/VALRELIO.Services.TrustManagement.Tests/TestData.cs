/*
 * Builds fixtures: Platform and Relation make entities with the given IDs and codes, each platform
 * named by its code plus " name" and by default agreed, not local and not a trust center; Write
 * stores them in a new temporary data file for JoinServices or a host process. Parallel test runs
 * are off, and all test classes register into the one static ServiceFactory.
 */
using System.IO;
using System.Linq;
using Xunit;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Services.TrustManagement.Entities;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VALRELIO.Services.TrustManagement.Tests
{
    /// <summary>
    /// 测试数据：写一个数据文件
    /// </summary>
    internal static class TestData
    {
        public static Platform Platform(long id, string code, string internet, bool isTrustCenter = false, bool isLocal = false, bool isAgree = true)
        {
            return new Platform { PlatformID = id, PlatformCode = code, PlatformName = code + " name", PlatformInternet = internet, IsTrustCenter = isTrustCenter, IsLocal = isLocal, IsAgree = isAgree };
        }

        public static PlatformRelation Relation(long id, string requester, string replier, PlatformRelationState state)
        {
            return new PlatformRelation { ID = id, RequesterPlat = requester, ReplayPlat = replier, RelationState = (int)state };
        }

        public static string Write(Platform[] platforms, params PlatformRelation[] relations)
        {
            string path = Path.GetTempFileName();
            // GetTempFileName leaves the file empty, so a root element is written before the store
            // opens it.
            File.WriteAllText(path, "<TrustData />");
            XmlEntityStore store = new XmlEntityStore(path);
            store.Save(platforms.ToList());
            store.Save(relations.ToList());
            return path;
        }
    }
}
