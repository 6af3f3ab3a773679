using System;
using System.Collections.Generic;
using System.Linq;

namespace Club
{
    /// <summary>
    /// Paging state of the club search: the page asked for and whether the last one came.
    /// </summary>
    public class SearchInfo
    {
        public int pageNo;
        public bool isLastPage;

        public void Clear()
        {
            pageNo = 0;
            isLastPage = false;
        }
    }
}
