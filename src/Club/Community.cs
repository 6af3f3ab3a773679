using System;
using System.Collections.Generic;
using System.Linq;

namespace Club
{
    /// <summary>
    /// The club community: notices, chat and news feed, and the latest feed for the main screen.
    /// </summary>
    public class Community
    {
        public Board notice = new Board();
        public Board chatting = new Board();
        public NewsFeeds newsfeed = new NewsFeeds();
        public NewsFeeds.Feed mainfeed;

        public void Clear()
        {
            notice.Clear();
            chatting.Clear();
            newsfeed.Clear();
            newsfeed.pageNo = 0;
            mainfeed = null;
        }
    }
}
