/*
 * Builds a platform predicate around a code fixed at construction: agreed platforms pass unless
 * their code equals it, so with P1 given, an agreed TC passes and P1 never does.
 */
using System;
using VALRELIO.Services.TrustManagement.Entities;

namespace VALRELIO.Services.TrustManagement.Biz.PlatformCriterias
{
    /// <summary>
    /// 需同步的平台：信任中心已同意且不是当前平台
    /// </summary>
    public class SyncPlatformCriteria
    {
        private string _currentPlatformCode;

        public SyncPlatformCriteria(string currentPlatformCode)
        {
            _currentPlatformCode = currentPlatformCode;
        }

        public Func<Platform, bool> GetCriteria()
        {
            return p => p.IsAgree && p.PlatformCode != _currentPlatformCode;
        }
    }
}
