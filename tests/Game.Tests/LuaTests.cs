using System.Collections.Generic;
using GameServer;
using NetProto;
using PridaTec;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The game's Lua (main.txt) on KeraLua through the UniLua stand-in, and J17: the main city's
    // opening story with its talk.
    public class LuaTests
    {
        const string Talk = "\"UI Root (2D)_Movie(Clone)/JiaoHuJuQing/";

        // The shipped player made new to the game, as NewPlayer.xml is: the guides on with the main
        // city's first guide still to do, the opening story not seen yet.
        internal static void NewPlayer(PlayerData player)
        {
            player.Info.yindaoopen = true;
            player.Info.guideExecuteScript.Add(new MsgGuideExecuteScript { Weight = 1, ScriptName = "GuideMainCity" });
            player.Info.Varis.RemoveAll(v => v.VariName == "JQ_KaiChang");
        }

        // LuaManager registers the API_ libraries into LuaInitHelper's state and runs main.txt
        // (read through ResourceManager); the guide script main.txt exports then answers through
        // API_ParamList: the ID it is asked with (getValue) decides, the list it makes (new, Add)
        // comes back to C#.
        [Fact]
        public void MainScriptCallsTheGamesApiAndItsAnswerComesBack()
        {
            // As GameManager starts: ResourceManager first, then the Lua manager.
            new GameObject("GameManager").AddComponent<ResourceControl.ResourceManager>().Init();
            Singleton<LuaManager>.GetSingleton().Init();

            Dictionary<string, object> asked1 = API_HoldLuaFunctionManager.Call("GuideMainCity", new Dictionary<string, object> { { "ID", 1 } });
            Dictionary<string, object> asked2 = API_HoldLuaFunctionManager.Call("GuideMainCity", new Dictionary<string, object> { { "ID", 2 } });

            Assert.Equal(true, asked1["CanGuide"]);
            Assert.Equal("1_点这里查看你的武将", asked1["NodeList"]);
            Assert.Equal(1d, asked1["FinishNode"]);
            Assert.Equal(false, asked2["CanGuide"]);
        }

        // A new player enters the main city: the story's talk shows Zhao Yun's words, a tap shows
        // them whole, the next tap goes on to Huang Zhong, the skip button ends the story; the
        // server keeps that it was seen.
        [Fact]
        public void NewPlayerTapsThroughTheOpeningTalkAndSkipsTheStory()
        {
            using (GameRun game = new GameRun(NewPlayer))
            {
                game.LogIn();
                game.Until("JuQingWenZiLeft/Panel/Anchor/XingMingMianBan/Label\" label=\"赵云\"");

                game.Do("click " + Talk + "bg\"");
                Assert.Contains("JuQingWenZiLeft/Label\" label=\"[F9E5B7]主公，欢迎回到主城！\"", game.Do("ui"));
                game.Do("frames 5");
                game.Do("click " + Talk + "bg\"");
                Assert.Contains("JuQingWenZiRight/Panel/Anchor/XingMingMianBan/Label\" label=\"黄忠\"", game.Until("兵马已经备好，随时可以出征。"));

                game.Do("click \"UI Root (2D)_Movie(Clone)/TiaoGuoJuQing/XianShi_5_20/AlphaTween/TiaoGuoJuQing\"");
                game.Do("frames 5");

                Assert.DoesNotContain("UI Root (2D)_Movie(Clone)", game.Do("ui"));
                Assert.Contains(game.Server.Data.Info.Varis, v => v.VariName == "JQ_KaiChang" && v.VariValue == "1");
            }
        }
    }
}
