using Xunit;

namespace Game.Tests
{
    /// <summary>Cheats, from the start against the stand-in server.</summary>
    public class CheatTests
    {
        [Fact]
        public void ACheatTypedInTheFieldsChatFillsTheQuestUnderWay()
        {
            using Player p = Player.ToLobby("8217", "Cheater");
            const string Slot = "UI_WorldMap/UI/Common/Left/UI_WorldQuest/ScrollView/Template(Clone)";
            // The story's talk quest met at its start NPC and handed in (as in QuestTests): the next one is under way.
            p.Do("wait 10", "stick 0 1 40", "wait 45", "click " + Slot, "wait 10", "click " + Slot, "wait 5",
                "click " + Slot + "/Normal/btn_info");
            Assert.True(p.Until(() => p.Do("show " + Slot).Contains("lbl_progress \"Report back 0/1\"")));
            p.Do("wait 30", "click " + Slot, "wait 10", "click " + Slot, "wait 5", "click " + Slot + "/Normal/btn_info");
            Assert.True(p.Until(() => p.Do("show " + Slot).Contains("lbl_progress \"Hunt the hollow wolf 0/1\"")));
            p.Do("wait 10", "click LobbyUI/Btn_GoToField");
            Assert.True(p.Until(() => p.Scene == "Level_Field_A" && WorldMap_FieldManager.instance.GetLocalPlayerController() != null, 20000));

            // "@..." in the chat's input goes to the field server as a cheat, shown in the chat, never sent as a line.
            p.Do("click UI_Chatting/Panel_Simple/Btn_Open", "type UI_Chatting/Panel_Detail/Input_Field @fillmaxquest 2");
            // The quest under way (the story's third, repeat type 2) is met: the server pushes the hero's quests.
            Assert.True(p.Until(() => p.Do("show " + Slot).Contains("lbl_progress \"Hunt the hollow wolf 1/1\"")));
            Assert.Contains("lb_chat_text \"[FFDA81]@fillmaxquest 2[-]\"", p.Do("show UI_Chatting/Panel_Detail/Scroll View"));
        }
    }
}
