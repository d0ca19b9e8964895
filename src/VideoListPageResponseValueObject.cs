/*
 * One page of VideoVo results, with the current and total page numbers.
 */
using System.Collections.Generic;
using UnityEngine;

public class VideoListPageResponseValueObject
{
    public List<VideoVo> data;
    public int currentPage;
    public int totalPage;
}
