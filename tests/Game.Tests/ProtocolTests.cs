/*
 * Sends two protobuf messages through ProtoBufConnector and back, then compares every field that
 * was set. RoundTrip serializes into a MemoryStream, rewinds it and deserializes by the message's
 * type. The checks reach into nested messages, repeated lists and enum fields.
 */
using System.IO;
using NetProto;
using PridaTec;
using ProtoBuf;
using Xunit;

namespace Game.Tests
{
    // The login request and the player-data reply (CCMsgMainPlayer, which the client registers for
    // NET_CSMsgQuestFirstEnterRegionRet) must come back from the wire with the values they went out with.
    // They go through the project's own ProtoBufConnector.
    public class ProtocolTests
    {
        // As NetworkManager writes a body and the session reads it back.
        static T RoundTrip<T>(T msg) where T : IExtensible
        {
            // The stream returned by Serialize is disposed here once it has been read.
            using (MemoryStream stream = ProtoBufConnector.Serialize(msg))
            {
                // The rewind makes Deserialize start at the first byte, whatever position
                // Serialize leaves the stream at.
                stream.Position = 0;
                // Deserialize is given the type and its result is cast back to T.
                return (T)ProtoBufConnector.Deserialize(stream, typeof(T));
            }
        }

        [Fact]
        public void LoginRequestSurvivesRoundTrip()
        {
            // Every field holds a value other than its default, so a field lost on the wire comes
            // back unequal and fails its assert.
            var sent = new CCMsgAccountEnter { account = "tester", password = "secret", token = "t0k", sdkNo = 7, deviceId = "dev-1" };

            var got = RoundTrip(sent);

            Assert.Equal("tester", got.account);
            Assert.Equal("secret", got.password);
            Assert.Equal("t0k", got.token);
            Assert.Equal(7, got.sdkNo);
            Assert.Equal("dev-1", got.deviceId);
        }

        [Fact]
        public void PlayerDataReplySurvivesRoundTrip()
        {
            // Fills one level of nesting per step: the player inside the reply, a goods list
            // inside the player, and a list of slots inside a formation inside fight_power.
            var player = new CMsgDetailPlayerInfo { guid = 1001, account = "tester", level = 12, openservertime = "2020-01-02 03:04:05" };
            player.mGoods.Add(new CMsgGoods { oriName = "item_1", count = 3 });
            player.fight_power = new MsgUpdateFightPower { max_fight_power = 5000 };
            var formation = new MsgUpdateFightPower.fpData { type = eFormationType.FORMATION_TYPE_BATTLE };
            // Both enums are set to named members so the check covers enum fields too.
            formation.fight_power_list_by_kw.Add(new MsgUpdateFightPower.kwData { idx = eFormationJob.EFJ_MainCommander, fight_power = 1234 });
            player.fight_power.fight_power_list.Add(formation);
            var sent = new CCMsgMainPlayer { dynID = 42, res_id = 3, name = "Hero", player = player };

            var got = RoundTrip(sent);

            Assert.Equal(42, got.dynID);
            Assert.Equal(3, got.res_id);
            Assert.Equal("Hero", got.name);
            Assert.Equal(1001, got.player.guid);
            Assert.Equal("tester", got.player.account);
            Assert.Equal(12, got.player.level);
            Assert.Equal("2020-01-02 03:04:05", got.player.openservertime);
            // Assert.Single checks that the list holds exactly one item and returns it, so the
            // field reads need no indexing.
            Assert.Equal("item_1", Assert.Single(got.player.mGoods).oriName);
            Assert.Equal(3, got.player.mGoods[0].count);
            Assert.Equal(5000, got.player.fight_power.max_fight_power);
            var gotFormation = Assert.Single(got.player.fight_power.fight_power_list);
            Assert.Equal(eFormationType.FORMATION_TYPE_BATTLE, gotFormation.type);
            var gotSlot = Assert.Single(gotFormation.fight_power_list_by_kw);
            Assert.Equal(eFormationJob.EFJ_MainCommander, gotSlot.idx);
            Assert.Equal(1234, gotSlot.fight_power);
        }
    }
}
