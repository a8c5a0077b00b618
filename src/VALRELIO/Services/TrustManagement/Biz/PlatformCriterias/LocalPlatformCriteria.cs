/*
 * Supplies a predicate over Platform entities that keeps only those whose IsLocal flag is set.
 */
using System;
using VALRELIO.Services.TrustManagement.Entities;

namespace VALRELIO.Services.TrustManagement.Biz.PlatformCriterias
{
    /// <summary>
    /// 本地平台
    /// </summary>
    public class LocalPlatformCriteria
    {
        public Func<Platform, bool> GetCriteria()
        {
            return p => p.IsLocal;
        }
    }
}
