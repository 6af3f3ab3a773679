using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Team management, the growth actions that need grown cards: a training step cut
    /// short with help items and finished, awaken and limit break of cards trained up, and the staff
    /// actions. What a person gets from the shop or a reward comes by mail and is taken with the
    /// mail's take button.
    /// </summary>
    public class AwakenStaffTests
    {
        const int HELP_ITEM = 5101;   // ItemTBL: a training help item, 30 minutes each
        const int STAFF_PACK = 5201;  // ItemTBL: a staff pack (a staff card of StaffTBL 511)

        /// <summary>A mail of the item (as a shop or reward sends one: the server puts it in the
        /// mailbox), taken with the mail's take button.</summary>
        static void ByMail(int itemID, int count)
        {
            Lobby.ByMail(itemID, count);
            Lobby.Home();
        }

        /// <summary>The test's account on the running server stand-in (read only; mail is put by MailHandlers.Send).</summary>
        static GameServer.Account Account() => Lobby.Account;

        static void OpenScreen(TeamManageSubScene.Type screen)
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnTeamManageMent), "TeamManageScene");
            Person.Tap<TeamManageLobbySceneUI>(nameof(TeamManageLobbySceneUI.OnClickSceneType), screen);
            Lobby.Settle();
        }

        /// <summary>The lineup pitcher of the highest enchant up to the one given (the batters are
        /// left to the other tests' training and homerun runs).</summary>
        static PlayerBase Grown(int enchant)
        {
            Lobby.Enter();
            return Singleton<CardManager>.Inst.GetRosterPitchers(Roster.defRosterNo).Where(p => !p.isTraining && p.playerEnchant <= enchant).OrderByDescending(p => p.playerEnchant).First();
        }

        static void TapSlot(TrainingListItemUI slot, System.Action<TrainingListItemUI> button)
        {
            UnityEngine.Internal.Host.Post(() => button(slot));
            Lobby.Settle();
        }

        /// <summary>Trains the card up to the enchant in the training screen: a free slot, each step
        /// started, cut short with help items and ended.</summary>
        static void TrainUp(PlayerBase card, int enchant)
        {
            OpenScreen(TeamManageSubScene.Type.PlayerTraining);
            TrainingListItemUI slot() => UnityEngine.Internal.Host.ActiveBehaviours().OfType<TrainingListItemUI>()
                .Where(u => u.data != null && u.isActiveAndEnabled).OrderBy(u => u.data.cardUID == card.uniqueID ? 0 : u.data.isEmpty ? 1 : 2).First();
            for (int guard = 0; card.playerEnchant < enchant && guard < 40; guard++)
            {
                TrainingListItemUI ui = slot();
                if (ui.data.isEmpty)
                {
                    TapSlot(ui, u => u.OnClick_SelectPlayer());
                    Person.Tap<PlayerListGroupUI>(nameof(PlayerListGroupUI.OnClickCard), card.uniqueID);
                    Person.Tap<PlayerSelectPopupUI>(nameof(PlayerSelectPopupUI.OnClick_SelectPlayer));
                    Lobby.Settle();
                    ui = slot();
                }
                if (!ui.data.isActive)
                {
                    TapSlot(ui, u => u.OnClick_TrainingStart());
                    Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
                    Lobby.Settle();
                }
                Assert.True(ui.data.cardUID == card.uniqueID && ui.data.isTraining, "the card does not train: " + card.playerEnchant + " " + Person.Shown());
                while (ui.data.isTraining)
                {
                    TapSlot(ui, u => u.OnClick_OpenItemList());
                    Person.Tap<TrainingHelpItemUI>(nameof(TrainingHelpItemUI.OnClick_Up));
                    Person.Tap<TrainingHelpItemListUI>(nameof(TrainingHelpItemListUI.OnClick_OKBtn));
                    Lobby.Settle();
                    Assert.True(Person.Thrown() == "", Person.Thrown());
                }
                int before = card.playerEnchant;
                TapSlot(ui, u => u.OnClick_TrainingComplete());
                Assert.True(card.playerEnchant == before || Person.Screen<TrainingCompletePopupUI>() != null, "no popup of the finished training: " + Person.Shown());
                if (Person.Screen<TrainingCompletePopupUI>() != null)
                {
                    // the popup shows the card, before the training and at its new enchant
                    string shown = Person.Labels<TrainingCompletePopupUI>();
                    Assert.Contains("label_Name: " + card.name, shown);
                    Assert.Contains("+" + card.playerEnchant + "[-]", shown);
                    Person.Tap<TrainingCompletePopupUI>(nameof(TrainingCompletePopupUI.OnClickTouchScreen));
                }
                Lobby.Settle();
                if (card.playerEnchant < enchant) Assert.True(ui.data.cardUID == card.uniqueID || ui.data.isEmpty, "the card left the slot at +" + card.playerEnchant);
            }
            Lobby.Home();
        }

        [Fact]
        public void TrainingStepsCutShortRaiseTheEnchantByOne()
        {
            ByMail(HELP_ITEM, 30);
            ByMail(GameServer.ShopHandlers.ITEM_GOLD, 200000);
            PlayerBase card = Grown(9);
            int enchant = card.playerEnchant;
            TrainUp(card, enchant + 1);
            Assert.Equal(enchant + 1, card.playerEnchant);
            lock (Lobby.Server.gate) Assert.Equal(Account().FindCard(card.uniqueID).enchant, card.playerEnchant);   // as the server has it
        }

        /// <summary>Taps the card in the open list of small cards.</summary>
        static void PickCard(PlayerBase card)
        {
            SmallCardItem item = UnityEngine.Internal.Host.ActiveBehaviours().OfType<SmallCardItem>().FirstOrDefault(c => c.playerBase == card);
            Assert.True(item != null, "the card is not listed: " + Person.Shown());
            UnityEngine.Internal.Host.Post(() => item.OnCardClick());
            Lobby.Settle();
        }

        [Fact]
        public void AwakenUsesUpATrainedMaterial()
        {
            ByMail(HELP_ITEM, 40);
            ByMail(GameServer.ShopHandlers.ITEM_GOLD, 500000);
            PlayerBase target = Grown(9);
            PlayerBase material = Lobby.CardByMail(target.playerID);
            TrainUp(target, 5);
            TrainUp(material, 5);

            OpenScreen(TeamManageSubScene.Type.PlayerAwaken);
            Person.Tap<PlayerAwakenSceneUI>(nameof(PlayerAwakenSceneUI.OnClickTargetSlot));
            // each list is titled for what it offers: first the target, then the material
            Assert.Contains("label_Desc: Target cards", Person.Labels<PlayerAwakenListUI>());
            PickCard(target);
            Person.Tap<PlayerAwakenListUI>(nameof(PlayerAwakenListUI.OnClickSelectOK));
            Person.Tap<PlayerAwakenSceneUI>(nameof(PlayerAwakenSceneUI.OnClickMaterialSlot));
            Assert.Contains("label_Desc: Material cards", Person.Labels<PlayerAwakenListUI>());
            PickCard(material);
            Person.Tap<PlayerAwakenListUI>(nameof(PlayerAwakenListUI.OnClickSelectOK));
            long gold = Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT);
            Person.Tap<PlayerAwakenInfoUI>(nameof(PlayerAwakenInfoUI.OnClickAwakenOK));
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Lobby.Settle();
            // The material is used up and the cost paid; the target is a step up, or stays on a failure.
            Assert.Null(Singleton<CardManager>.Inst.FindCard(material.uniqueID));
            Assert.True(Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT) < gold);
            Assert.Contains(target.playerEnchant, new[] { 5, 6 });
            Lobby.Home();
        }

        /// <summary>The server's dice rolling the one fraction of whatever range it is asked for.</summary>
        sealed class Roll : System.Random
        {
            readonly double fraction;
            public Roll(double fraction) { this.fraction = fraction; }
            public override int Next(int maxValue) => (int)(maxValue * fraction);
        }

        /// <summary>The limit break panel's chance (percent), cost and the fail points the next slider adds.</summary>
        static (float chance, long cost, int nextPoints) LimitBreakPanel()
        {
            PlayerLimitBreakCostInfo panel = Person.Screen<PlayerLimitBreakCostInfo>();
            Assert.True(panel != null, "no limit break panel: " + Person.Shown());
            object Field(object o, string name) => o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(o);
            string chance = ((UILabel)Field(Field(panel, "upGradeGroup"), "label_Value")).text;
            string cost = ((UILabel)Field(Field(panel, "cost"), "label_Money")).text;   // LimitBreakPerTBL's cost is gold (costType 1)
            object fail = Field(panel, "failPointGroup");
            float next = ((Unit.SliderSelectUI)Field(fail, "nextUnit_Slider")).value - ((Unit.SliderSelectUI)Field(fail, "currUnit_Slider")).value;
            return (float.Parse(chance.TrimEnd('%'), System.Globalization.CultureInfo.InvariantCulture), long.Parse(cost, System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture),
                (int)System.Math.Round(next * PlayerBase.LimitBreak.LimitMaxPoint / 1000000f));
        }

        /// <summary>The limit break screen: the target, one material, then the break button with the
        /// server's dice rolling the fraction given.</summary>
        static (float chance, long cost, int nextPoints) LimitBreak(PlayerBase target, PlayerBase material, System.Func<float, double> roll)
        {
            OpenScreen(TeamManageSubScene.Type.PlayerLimitBreak);
            Person.Tap<PlayerLimitBreakSceneUI>(nameof(PlayerLimitBreakSceneUI.OnClickTargetSlot));
            PickCard(target);
            Person.Tap<PlayerLimitBreakListUI>(nameof(PlayerLimitBreakListUI.OnClickSelect));
            Person.Tap<PlayerLimitBreakSceneUI>(nameof(PlayerLimitBreakSceneUI.OnClickMaterialSlot));
            PickCard(material);
            Person.Tap<PlayerLimitBreakSceneUI>(nameof(PlayerLimitBreakSceneUI.OnClickMaterialSelect));
            var shown = LimitBreakPanel();
            System.Random dice = GameServer.Reply.random;
            GameServer.Reply.random = new Roll(roll(shown.chance));
            try
            {
                Person.Tap<PlayerLimitBreakSceneUI>(nameof(PlayerLimitBreakSceneUI.OnClickBreakOK));
                Lobby.Settle();
            }
            finally
            {
                GameServer.Reply.random = dice;
            }
            Assert.Null(Singleton<CardManager>.Inst.FindCard(material.uniqueID));
            Lobby.Home();
            return shown;
        }

        [Fact]
        public void LimitBreakOfATrainedCardUsesUpTheMaterial()
        {
            ByMail(HELP_ITEM, 40);
            ByMail(GameServer.ShopHandlers.ITEM_GOLD, 600000);
            PlayerBase target = Grown(10);
            PlayerBase material = Lobby.CardByMail(target.playerID);
            PlayerBase second = Lobby.CardByMail(target.playerID);
            TrainUp(target, 10);

            // The server rolls the chance the panel shows, takes the cost it shows and, on a
            // failure, adds the fail points its slider shows: a roll just past the chance fails,
            // one just under it breaks.
            long gold = Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT);
            int points = target.breakPoint;
            var shown = LimitBreak(target, material, chance => (chance + 0.5) / 100);
            Assert.True(shown.chance > 1 && shown.chance < 99, "the panel's chance: " + shown.chance);
            Assert.Equal(gold - shown.cost, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
            Assert.Equal(0, target.breakValue);
            Assert.True(shown.nextPoints > 0 && target.breakPoint == points + shown.nextPoints * 1000000, "fail points " + points + " + " + shown.nextPoints + " shown, now " + target.breakPoint);
            lock (Lobby.Server.gate) Assert.Equal(target.breakPoint, Account().FindCard(target.uniqueID).breakPoint);   // as the server has it
            gold = Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT);
            shown = LimitBreak(target, second, chance => (chance - 0.5) / 100);
            Assert.Equal(gold - shown.cost, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
            Assert.True(target.breakValue == 1, "a roll under the panel's chance " + shown.chance + " did not break");
        }

        /// <summary>Taps the staff's card in the open staff list.</summary>
        static void PickStaff(StaffBase staff)
        {
            StaffSmallCardUI card = UnityEngine.Internal.Host.ActiveBehaviours().OfType<StaffSmallCardUI>().FirstOrDefault(c => c.staffBase == staff);
            Assert.True(card != null, "the staff is not listed: " + Person.Shown());
            UnityEngine.Internal.Host.Post(() => card.OnCardClick());
            Lobby.Settle();
        }

        [Fact]
        public void StaffExpUpUsesUpAStaffFromAPack()
        {
            Lobby.Enter();
            var before = Singleton<StaffManager>.Inst.GetStaffs().ToList();
            ByMail(STAFF_PACK, 2);
            var packs = Singleton<StaffManager>.Inst.GetStaffs().Where(s => !before.Contains(s)).ToList();
            Assert.True(packs.Count == 2, "no staff from the packs");
            StaffBase target = before.First(s => s.exp.current < s.maxExp);
            int exp = target.exp.current;

            OpenScreen(TeamManageSubScene.Type.StaffManage);
            // the target's card and a picked material's card each show their staff (the name), apart from the list
            System.Func<StaffBase, bool> carded = s => UnityEngine.Internal.Host.ActiveBehaviours().OfType<StaffCardUI>().Any(c => c.isActiveAndEnabled && c.staffBase == s
                && c.GetComponentInParent<StaffExpupInvenListUI>() == null && c.GetComponentsInChildren<UILabel>().Any(l => l.name == "label_Name" && l.text == s.name));
            PickStaff(target);
            Assert.True(carded(target), "no card of the target in the card pack mode: " + Person.Labels<StaffExpupSceneUI>());
            Person.Tap<StaffExpupSceneUI>(nameof(StaffExpupSceneUI.OnClickStaffCardMode));
            Lobby.Settle();
            // the materials offered are the staff the server would use up: not the target, locked,
            // in training or in the lineup
            Assert.Equal(Usable(target), Listed());
            PickStaff(packs[0]);
            Assert.True(carded(target) && carded(packs[0]), "no card of the target or the material: " + Person.Labels<StaffExpupSceneUI>());
            Person.Tap<StaffExpupSceneUI>(nameof(StaffExpupSceneUI.OnExpupOK));
            if (Person.Screen<MessageBoxUI>() != null) Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Lobby.Settle();
            Assert.Null(Singleton<StaffManager>.Inst.FindCard(packs[0].uniqueID));
            Assert.True(target.exp.current > exp, "exp " + exp + " -> " + target.exp.current);
            // the list shows what the account holds now, and the preview the target's exp
            Assert.Equal(Usable(target), Listed());
            Assert.Contains(packs[1].uniqueID, Listed());
            Assert.Contains("label_CurrExp: " + Manage.Utility.GetMoneyText(target.exp.current, false), Person.Labels<StaffExpupSceneUI>());
            // the staff list button (929416) goes to the staff list, as the transcend screen's does
            Person.Tap<StaffExpupSceneUI>(nameof(StaffExpupSceneUI.OnStaffList));
            Lobby.Settle();
            Assert.Equal(TeamManageSubScene.Type.StaffInven, Person.Screen<TeamManageScene>().sceneMgr.currentScene);
            OpenScreen(TeamManageSubScene.Type.StaffTranscent);
            Person.Tap<StaffTranscentSceneUI>(nameof(StaffTranscentSceneUI.OnClickStaffList));
            Lobby.Settle();
            Assert.Equal(TeamManageSubScene.Type.StaffInven, Person.Screen<TeamManageScene>().sceneMgr.currentScene);
            Lobby.Home();
        }

        /// <summary>The staff exp up screen's target picked, and its staff card materials shown.</summary>
        static void PickTarget(StaffBase target)
        {
            PickStaff(target);
            Person.Tap<StaffExpupSceneUI>(nameof(StaffExpupSceneUI.OnClickStaffCardMode));
            Lobby.Settle();
        }

        /// <summary>The staff the exp up screen lists (its staff cards other than the target's).</summary>
        static int[] Listed() => UnityEngine.Internal.Host.ActiveBehaviours().OfType<StaffSmallCardUI>()
            .Where(c => c.isActiveAndEnabled && c.staffBase != null && c.GetComponentInParent<StaffExpupInvenListUI>() != null).Select(c => c.staffBase.uniqueID).OrderBy(u => u).ToArray();

        /// <summary>The account's staff that the server takes as the target's materials.</summary>
        static int[] Usable(StaffBase target)
        {
            lock (Lobby.Server.gate)
            {
                GameServer.Account a = Account();
                return a.staffs.Where(s => s.uniqueID != target.uniqueID && !s.locked && s.position < 0 && !a.trainings.Exists(t => t.staff && t.cardUID == s.uniqueID))
                    .Select(s => s.uniqueID).OrderBy(u => u).ToArray();
            }
        }

        /// <summary>The staff exp up screen: the target, then the materials, then the exp up button.</summary>
        internal static void ExpUp(StaffBase target, params StaffBase[] materials)
        {
            OpenScreen(TeamManageSubScene.Type.StaffManage);
            PickTarget(target);
            foreach (StaffBase m in materials) PickStaff(m);
            Person.Tap<StaffExpupSceneUI>(nameof(StaffExpupSceneUI.OnExpupOK));
            if (Person.Screen<MessageBoxUI>() != null) Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Lobby.Settle();
            Lobby.Home();
        }

        /// <summary>Job: the head staff (the one whose skills a match uses) upgraded a grade gains the
        /// skills of its grade (StaffSkillTBL's slots), which its detail box shows; in a season game
        /// played by hand the person uses the first skill, the server answers it and the skill goes
        /// into action with its event shown.</summary>
        [Fact]
        public void HeadStaffUpgradedGainsASkillThatAMatchUses()
        {
            Lobby.Enter();
            StaffBase head = Singleton<StaffManager>.Inst.FindRoster(Roster.defRosterNo)[StaffPosition.Head];
            var before = Singleton<StaffManager>.Inst.GetStaffs().ToList();
            ByMail(STAFF_PACK, 10);
            var packs = Singleton<StaffManager>.Inst.GetStaffs().Where(s => !before.Contains(s)).ToList();
            ExpUp(head, packs.Take(8).ToArray());
            ExpUp(head, packs.Skip(8).ToArray());
            Assert.True(head.isMaxExp, "exp " + head.exp.current + "/" + head.maxExp);
            OpenScreen(TeamManageSubScene.Type.StaffUpgrade);
            PickStaff(head);
            Person.Tap<StaffUpgradeSceneUI>(nameof(StaffUpgradeSceneUI.OnClickUpgrade));
            Lobby.Settle();
            int slots = StaffSkillTBL.GetData(head.position, head.kind, head.grade).skillSlotCount;
            var skills = Enumerable.Range(0, slots).Select(i => head.skill.FindToSlot(i)).Where(u => u != null).Select(u => u.tblData).ToList();
            lock (Lobby.Server.gate) Assert.Equal(skills.Select(d => d.uniqueID), Account().FindStaff(head.uniqueID).skills);
            Assert.True(skills.Count == slots, "the upgraded head staff holds " + skills.Count + " of its grade's " + slots + " skills");
            Lobby.Home();

            OpenScreen(TeamManageSubScene.Type.StaffInven);
            Person.Tap<StaffInvenSceneUI>(nameof(StaffInvenSceneUI.OnClickStaffInfo), head.uniqueID);
            string box = Person.Labels<StaffDetailBoxUI>();
            foreach (StaffSkillListData d in skills) Assert.True(box.Contains("label_SkillName: " + Manage.Utility.GetString(d.nameID)), "the detail box shows no skill " + d.uniqueID + ": " + string.Join(",", UnityEngine.Internal.Host.ActiveBehaviours().OfType<HeadStaffSkillUI>().Select(h => h.uiSkills.Length + "/" + h.isActiveAndEnabled + "/" + string.Join(";", h.uiSkills.Select(u => u == null ? "null" : u.gameObject.activeSelf + ":" + (u.label_SkillName == null ? "nolabel" : u.label_SkillName.text)))))  + " || " + box);
            Lobby.Home();

            Match.GameManager game = MatchDataTests.HandPlayedMatch();
            Match.StaffSkillInfo used = null;
            int frames = 0;
            Assert.True(Person.WaitFor(() =>
            {
                if (++frames % 30 == 0) UnityEngine.Internal.Host.Post(UnityEngine.Input.Tap);   // past the line-up and player views
                used = game.myTeam.sSkillMgr.Get(skills[0].uniqueID);
                return used != null && used.state == Match.StaffSkillState.Ready && game.GetGameState() == Match.StateType.PitchAndSteal && Person.Screen<MatchGameMenuUI>() != null;
            }, 60), "the head staff's skill is not ready: " + (used == null ? "none" : used.state.ToString()) + " " + Person.Shown());
            Person.Tap<MatchGameMenuUI>(nameof(MatchGameMenuUI.OnStaffSkill_00));
            // it goes into action with the next pitch (the person throws it when his side pitches),
            // and its event shows its name
            string name = Manage.Utility.GetString(skills[0].nameID), shown = "";
            Assert.True(Person.WaitFor(() =>
            {
                MatchPitcherUI pitcher = Person.Screen<MatchPitcherUI>();
                if (frames % 30 == 0) UnityEngine.Internal.Host.Post(UnityEngine.Input.Tap);   // past the player views
                if (++frames % 10 == 0 && game.GetGameState() == Match.StateType.PitchAndSteal && game.defenseTeam.isControl && pitcher != null && pitcher.button_Pitch.gameObject.activeInHierarchy)
                    UnityEngine.Internal.Host.Post(() => { pitcher.OnSelectPitch(0); pitcher.OnReleasePitching(); });
                if (Person.Screen<GameStaffSkillEventUI>() != null) shown = Person.Labels<GameStaffSkillEventUI>();
                return shown.Contains("label_SkillName: " + name);
            }, 60), "no event of the skill: " + used.state + " " + game.GetGameState() + " " + shown);
            Assert.True(used.state == Match.StaffSkillState.Action || used.state == Match.StaffSkillState.Active, "the skill is not in action: " + used.state);
            Assert.True(Person.Thrown() == "", "the screen threw: " + Person.Thrown());
        }

        [Fact]
        public void StaffAtFullExpIsUpgradedAGrade()
        {
            Lobby.Enter();
            var before = Singleton<StaffManager>.Inst.GetStaffs().ToList();
            ByMail(STAFF_PACK, 11);
            var packs = Singleton<StaffManager>.Inst.GetStaffs().Where(s => !before.Contains(s)).ToList();
            StaffBase target = packs[0];
            ExpUp(target, packs.Skip(1).Take(8).ToArray());
            ExpUp(target, packs.Skip(9).ToArray());
            Assert.True(target.isMaxExp, "exp " + target.exp.current + "/" + target.maxExp);
            int grade = target.grade;

            OpenScreen(TeamManageSubScene.Type.StaffUpgrade);
            PickStaff(target);
            // the server's dice draw the seventh of a manager's twelve stats, contact, for each point
            System.Random dice = GameServer.Reply.random;
            GameServer.Reply.random = new Roll(6.5 / 12);
            try
            {
                Person.Tap<StaffUpgradeSceneUI>(nameof(StaffUpgradeSceneUI.OnClickUpgrade));
                Lobby.Settle();
            }
            finally
            {
                GameServer.Reply.random = dice;
            }
            Assert.Equal(grade + 1, target.grade);
            Assert.Equal(0, target.exp.current);
            // the new grade's stats (StaffStatTBL: the next grade's last stat less this one's) are the
            // staff's, each point in the contact the staff shows (the left and right contact's average)
            StaffStatData stat(int g) => StaffStatTBL.GetData(target.enum_position, target.kind, g);
            int gain = stat(grade + 1).lastStat - stat(grade).lastStat;
            Assert.Equal(gain, target.stat.GetContact());
            // the result box lists the points by stat: contact +10 of the manager's twelve
            Unit.StaffStatUI panel = (Unit.StaffStatUI)typeof(EffectStaffCardUpgrade).GetField("uiManagerStats", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Person.Screen<EffectStaffCardUpgrade>());
            Assert.Equal("+" + gain, panel.GetStaffStat(UnitEnum.PlayerStat.B_Contact).label_StatValue.text);
            Assert.Equal(gain, panel.stats.Sum(r => int.Parse(r.label_StatValue.text.TrimStart('+'))));
            // the screen no longer shows the staff at its old grade (its card and cost)
            Assert.DoesNotContain("label_Money", Person.Labels<StaffUpgradeSceneUI>());
            Lobby.Home();

            // the staff roster lists the staff outside it; optimize puts the upgraded manager in the lineup
            Lobby.Open(nameof(MainMenuSceneUI.OnTeamManageMent), "TeamManageScene");
            Person.Tap<TeamManageLobbySceneUI>(nameof(TeamManageLobbySceneUI.OnClickSceneType), TeamManageSubScene.Type.Roster_A);
            Lobby.Settle();
            Person.Tap<TeamManageRosterSceneUI>(nameof(TeamManageRosterSceneUI.OnClickStaff));
            Lobby.Settle();
            string list = Person.Labels<StaffRosterInvenGroupUI>();
            Assert.DoesNotContain("label_NullDesc", list);
            Assert.Equal(Singleton<StaffManager>.Inst.GetNonRosterStaffs(Roster.defRosterNo).Count, UnityEngine.Internal.Host.ActiveBehaviours().OfType<StaffRosterCardItem>()
                .Count(c => c.isActiveAndEnabled && c.staffBase != null && c.GetComponentInParent<StaffRosterInvenGroupUI>() != null));
            Person.Tap<StaffRosterSceneUI>(nameof(StaffRosterSceneUI.OnClickAutoLineup));
            Lobby.Settle();
            lock (Lobby.Server.gate) Assert.Equal((int)StaffPosition.Manager, Account().FindStaff(target.uniqueID).position);
            Assert.True(target.IsIncludeToRoster(Roster.defRosterNo), "the lineup does not show the upgraded manager");
            Person.Tap<TeamManageRosterSceneUI>(nameof(TeamManageRosterSceneUI.OnClickPitcher));   // the roster is left on its pitchers, as the others open it
            Lobby.Home();
        }
    }
}
