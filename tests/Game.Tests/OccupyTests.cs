using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The club occupy war's match (issues 11 and 13), from the lobby as a person goes: the club signs
    /// up, its war week comes, the member enters the field, picks the stadium's team and plays the
    /// match on auto in GamePlayScene to the occupy result screen and back to the club.
    /// </summary>
    public class OccupyTests
    {
        static ClubManager club => Singleton<ClubManager>.Inst;
        static GameServer.Server Server => Lobby.Server;

        /// <summary>The club main screen, the club made (and given the sign-up's points) when the team has none.</summary>
        static void EnterClub()
        {
            Lobby.EnterClub();
            Lobby.DonateUntil(ClubOccupyDefineTBL.GetData(ClubOccupyDefine.Apply_CP));
        }

        /// <summary>The occupy war screen with its first stadium picked.</summary>
        static void OpenOccupy()
        {
            Person.Tap<ClubMainWarInfoUI>(nameof(ClubMainWarInfoUI.OnMoveOccupy));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubOccupyStadiumListItemUI>() != null, 5), "no occupy war stadiums: " + Person.Shown());
            Person.Tap<ClubOccupyStadiumListItemUI>(nameof(ClubOccupyStadiumListItemUI.OnClickStadium));
            Lobby.Settle();
        }

        [Fact]
        public void OccupyMatchPlaysOnAutoToTheResultAndRecordsTheMembersGame()
        {
            EnterClub();
            OpenOccupy();
            if (club.occupyMgr.state == Club.OccupyState.Receive)
            {
                Person.Tap("ClubMenuButtonUI@ClubOccupyMainSceneUI", nameof(ClubMenuButtonUI.OnAction));
                Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 3), "no fee question: " + Person.Shown());
                Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
                Assert.True(Person.WaitFor(() => club.occupyMgr.state == Club.OccupyState.ReceiveOk, 5), "the sign-up was not taken: " + Person.Shown());
            }
            GameServer.Account account = Lobby.Account;
            GameServer.ClubData clubData = Server.store.FindClub(account.clubKey);
            DateTime signedUp = clubData.occupySince;
            try
            {
                // The war week has come: the sign-up was made in the week before this one (the war
                // starts the Monday after the sign-up), whatever the day today.
                clubData.occupySince = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7) - 1);
                clubData.occupyRecord.Remove(account.userKey);
                Lobby.Home();
                EnterClub();
                OpenOccupy();
                Assert.Equal(Club.OccupyState.Ing, club.occupyMgr.state);

                Person.Tap("ClubMenuButtonUI@ClubOccupyMainSceneUI", nameof(ClubMenuButtonUI.OnAction));
                Assert.True(Person.WaitFor(() => Host.FindActive("ClubOccupyFieldMatchUserItemUI@uiHomeInfo") != null, 5), "no field: " + Person.Shown());
                Assert.True(club.occupyMgr.matchInfo.awayClub.isMyClub, "the club does not play away");
                Person.Tap("ClubOccupyFieldMatchUserItemUI@uiHomeInfo", nameof(ClubOccupyFieldMatchUserItemUI.OnClickUser));
                Person.Tap<ClubOccupyFieldBottomBarUI>(nameof(ClubOccupyFieldBottomBarUI.OnClickEnterGame));
                Assert.True(Person.WaitFor(() => Person.Screen<ClubOccupyMatchPlaySelectBoxUI>() != null, 3), "no play select box: " + Person.Shown());
                Person.Tap<ClubOccupyMatchPlaySelectBoxUI>(nameof(ClubOccupyMatchPlaySelectBoxUI.OnClickAutoSimulTab));
                Person.Tap<ClubOccupyMatchPlaySelectBoxUI>(nameof(ClubOccupyMatchPlaySelectBoxUI.OnClick1stBtn));
                Assert.True(Person.WaitFor(() => Person.Screen<ClubOccupyMatchStartSceneUI>() != null, 5), "no match start: " + Person.Shown());
                Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene", 15), "the match did not start: " + Person.Shown());
                Assert.True(Person.WaitFor(() => Person.Screen<ClubOccupyMatchResultSceneUI>() != null, 2400), "no occupy result: " + Person.Shown());

                var result = club.occupyMgr.matchDataMgr.gameResult;
                int point = ClubOccupyDefineTBL.GetData(ClubOccupyDefine.PlayStartPoint);
                int expected = result.awayScore > result.homeScore ? point : result.awayScore == result.homeScore ? point / 2 : 0;
                Assert.Equal(expected, club.occupyMgr.matchInfo.resultInfo.rewardPoint);
                int[] rec = clubData.occupyRecord[account.userKey];
                Assert.Equal(1, rec[3]);
                Assert.Equal(1, rec[0] + rec[1] + rec[2]);
                Assert.Equal(expected, rec[4]);

                Person.Tap<ClubOccupyMatchResultViewUI>(nameof(ClubOccupyMatchResultViewUI.OnClickNext));
                Assert.True(Person.WaitFor(() => Person.Screen<ClubMainSceneUI>() != null || Person.Screen<ClubOccupyFieldSceneUI>() != null, 5), "not back in the club: " + Person.Shown());
            }
            finally
            {
                clubData.occupySince = signedUp;
            }
            Lobby.Home();
        }
    }
}
