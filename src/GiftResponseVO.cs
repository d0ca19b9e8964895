/*
 * Carries one page of gifts and the page number it represents.
 */
using System.Collections.Generic;

public class GiftResponseVO
{
    /// <summary>
    /// Null when the requested page lies beyond the list.
    /// </summary>
    public List<GiftVO> giftList;
    public int requestPage;
}
