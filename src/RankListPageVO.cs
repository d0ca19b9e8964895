using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// rankUserList may be null when the requested page is past the end.
/// </summary>
class RankListPageVO
{
    /// <summary>
    /// 榜单分页用户列表
    /// </summary>
    public  List<RankUserVO> rankUserList;
    /// <summary>
    /// 榜单总页数
    /// </summary>
    public  int rankTotalPage;
}
