/*
 * Builds a predicate matching relations whose requester and replier codes equal the two codes
 * fixed at construction; the match is one-directional, so the reversed relation does not match.
 */
using System;
using VALRELIO.Services.TrustManagement.Entities;

namespace VALRELIO.Services.TrustManagement.Biz.PlatformCriterias
{
    /// <summary>
    /// 请求平台与应答平台之间的关系
    /// </summary>
    public class RequestReplyCodeCriteria
    {
        private string _requestCode;
        private string _replyCode;

        public RequestReplyCodeCriteria(string requestCode, string replyCode)
        {
            _requestCode = requestCode;
            _replyCode = replyCode;
        }

        public Func<PlatformRelation, bool> GetCriteria()
        {
            return r => r.RequesterPlat == _requestCode && r.ReplayPlat == _replyCode;
        }
    }
}
