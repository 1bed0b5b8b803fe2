/*
 * Debug handlers on the main form build sample push-message JSON in code and feed it through the
 * same parsing and UI-update methods used for incoming notifications, so each notification view
 * can be tried without a server. Each button reads a message type from textBox1 as a string, and a
 * switch picks which sample to build. Each sample is parsed as a JObject and must carry a "state"
 * of "0". Its nested params.msgs object is then re-parsed into a Func.SendNewMessage, which is
 * passed by ref to the matching Update...UI method. A menu item reuses the second button's
 * handler, and the form releases its designer components on dispose.
 */
using Aliyun.OSS;
using AxWMPLib;
using CCWin;
using DevComponents.DotNetBar;
using ESBasic;
using Newtonsoft.Json.Linq;
using OMCS.Passive;
using System;
using System.Windows.Forms;
using _ChatPanel;
using _CUSTOM_CONTROLS;

namespace solnotra
{
    public partial class MainForm : CCWin.SkinMain
    {
        /// <summary>
        /// Simulates one work notification per click, chosen by the text in textBox1; unmatched
        /// text leaves every case untouched and the click has no effect.
        /// </summary>
        private void button21_Click(object sender, EventArgs e)
        {
            #region 模拟工作通知

            // counter chooses one of the four alarm variants in case "31" through counter % 4;
            // nothing else in this handler reads it.
            var counter = 0;
            // buf is the one-byte array handed to every Func.SendNewMessage constructor below;
            // this handler never writes to it, so it only fills that constructor argument.
            var buf = new byte[1];

            // The match is on exact string text, so " 9" or "+9" hits no case. The case labels
            // below do not follow the numbering in this trailing comment: for example "1" builds a
            // cloud office sample and "2" a robot share sample.
            var messageType = textBox1.Text;//, -1为系统消息, 0 DZR新消息, 1为系统提示, 2 为选择列表; 3选择列表不发触发器, 5为披露消息, 6跨公司分享展开通知，10云办公新消息, 11云办公审批, 12云办公审批结果, 13分享连接推送,14文件发送消息,15发送版本更新请求,16客户端版本更新推送,17点对点音视频请求,18订单通知,19文件.zip消息,20宠物生成,21宠物成长,22宠物退出,23宠物更新背包,24宠物语音,25签到,26中台推送消息,27公司与文件助手的消息,28公司通讯录,29产品数据上传失败提醒,30AI机器人推送告警解决方案
            switch (messageType)
            {
                // Places an HTML fragment on the clipboard instead of building a message, so a
                // paste into a rich input can be tried with an image reference.
                case "-1":
                    {
                        var path = @"E:\123.gif";
                        Clipboard.SetText($"Version:0.9StartHTML:00000176EndHTML:00000326StartFragment:00000210EndFragment:00000290SourceURL:file:///C:/Develop/ADITALL/MIXER/playerAS3/bin/sharp-copy-test.html <html> <body> <!--StartFragment--><img src=\"file:///{path.Replace("\\", "/")}\" /><!--EndFragment--> </body> </html>", TextDataFormat.Html);
                    }
                    break;
                // Type "0" is accepted but builds nothing.
                case "0":
                    break;
                // Alarm sample read from js1; the state check and the params/msgs parsing are the
                // same steps as in case "9".
                case "8":
                    {
                        var js1 = "";
                        var nowTime1 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");

                        #region 报警模块的提示JSON
                        //报警模块的提示JSON
                        var alarmNewMessageJson = JObject.Parse(js1);
                        // The state token is compared as text, so a JSON 0 becomes "0" through
                        // ToString; any other value skips the UI update entirely.
                        var alarmNewMessageState = alarmNewMessageJson["state"].ToString();
                        // params is turned back into a JSON string, re-parsed below, and its msgs
                        // child is stringified and parsed once more, so the constructor gets a
                        // standalone JObject.
                        var alarmNewMessageParams = alarmNewMessageJson["params"].ToString();
                        if (alarmNewMessageState == "0")
                        {
                            /**警報訊息顯示*/
                            Func.SendNewMessage sendNewMsg = new Func.SendNewMessage(JObject.Parse(JObject.Parse(alarmNewMessageParams)["msgs"].ToString()), buf);
                            // Here Standby1Type is assigned after UpdateAlarmNewMessageUI returns,
                            // so the call sees whatever value the constructor left; cases "31" and
                            // "30" assign it before their calls.
                            UpdateAlarmNewMessageUI(ref sendNewMsg, true);
                            sendNewMsg.Standby1Type = "8";
                        }
                        #endregion
                    }
                    break;
                // A single fixed alarm sample whose only changing field is msgId.
                case "9":
                    {
                        // The format has one-second resolution, so two clicks within the same
                        // second give the same msgId text.
                        var nowTime2 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        #region 报警模块的提示JSON
                        //报警模块的提示JSON
                        var alarmNewMessageJson = JObject.Parse(" {\"info\":\"\",\"params\":{\"context\":101756,\"msgs\":{\"avatar\":\"null\",\"content\":\"报警模块自动发送\",\"gnote\":\"\",\"groupAvatar\":\"\",\"groupName\":\"\",\"id\":\"100010_pc\",\"msgId\":\"" + nowTime2 + "\",\"msgType\":\"2\",\"name\":\"null\",\"ndisturb\":-1,\"note\":\"\",\"recver\":\"100010\",\"sender\":\"900030643\",\"standby1\":\"{\\\"alarmCode\\\":\\\"tagId_25130_warn_high\\\",\\\"answer\\\":\\\"\\\",\\\"mId\\\":\\\"a261266624504bd1bad14f9d02efcb6d\\\",\\\"mName\\\":\\\"智能工业服务\\\",\\\"ppId\\\":900030643,\\\"ppName\\\":\\\"示例物联网外网测试号\\\",\\\"productNum\\\":\\\"139100001064\\\",\\\"question\\\":\\\"型号为K132的数据采集器温度偏高;因故障现象未知，以下是知识机器人推荐的解决方案：如要获得更精准的解决方案请在点位配置时填写故障现象描述。\\\",\\\"robotName\\\":\\\"告警机器人\\\",\\\"type\\\":\\\"8\\\"}\",\"standby2\":\"\",\"top\":-1},\"port\":1976,\"session\":2818681024},\"state\":0}");
                        // standby1 inside msgs is a JSON object stored as an escaped string with
                        // its own type field; only the outer state and params are read at this
                        // level.
                        var alarmNewMessageState = alarmNewMessageJson["state"].ToString();
                        var alarmNewMessageParams = alarmNewMessageJson["params"].ToString();
                        if (alarmNewMessageState == "0")
                        {
                            /**警報訊息顯示*/
                            Func.SendNewMessage sendNewMsg = new Func.SendNewMessage(JObject.Parse(JObject.Parse(alarmNewMessageParams)["msgs"].ToString()), buf);
                            UpdateAlarmNewMessageUI(ref sendNewMsg, true);
                            sendNewMsg.Standby1Type = "8";
                        }
                        #endregion
                    }
                    break;
                // Cycles among four warning samples that differ only in their standby1 question,
                // answer, answerUrl and robot name.
                case "31":
                    {
                        var nowTime2 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        // zhou starts empty, but counter is a non-negative int, so counter % 4 is
                        // always 0 to 3 and one of the branches below fills it.
                        var zhou = "";
                        // Variant 0: a warning with a stated symptom, an answer text and an answer
                        // link.
                        if (counter % 4 == 0)
                        {
                            zhou = " {\"info\":\"\",\"params\":{\"context\":101756,\"msgs\":{\"avatar\":\"null\",\"content\":\"报警模块自动发送\",\"gnote\":\"\",\"groupAvatar\":\"\",\"groupName\":\"\",\"id\":\"100010_pc\",\"msgId\":\"" + nowTime2 + "\",\"msgType\":\"2\",\"name\":\"null\",\"ndisturb\":-1,\"note\":\"\",\"recver\":\"100010\",\"sender\":\"900030643\",\"standby1\":\"{\\\"alarmCode\\\":\\\"tagId_25130_warn_high\\\",\\\"answer\\\":\\\"级间压力低于正常压力预警解决方案\\\",\\\"mId\\\":\\\"a261266624504bd1bad14f9d02efcb6d\\\",\\\"mName\\\":\\\"智能工业服务\\\",\\\"ppId\\\":900030643,\\\"ppName\\\":\\\"示例物联网外网测试号\\\",\\\"productNum\\\":\\\"139100001064\\\",\\\"question\\\":\\\"型号为jhk的qq点位3预警低,现象为级间压力低于正常压力预警\\\",\\\"robotName\\\":\\\"预警机器人\\\",\\\"answerUrl\\\":\\\"http://ec.sample.example:10000/Robot/question/setGoodQuestion?questionId=40288128604e67ed01610ddbb599001a\\\",\\\"type\\\":\\\"8\\\"}\",\"standby2\":\"\",\"top\":-1},\"port\":1976,\"session\":2818681024},\"state\":0}";
                        }

                        // Variant 1: a warning whose question notes the symptom is unknown, with
                        // an answer and an answer link.
                        if (counter % 4 == 1)
                        {
                            zhou = " {\"info\":\"\",\"params\":{\"context\":101756,\"msgs\":{\"avatar\":\"null\",\"content\":\"报警模块自动发送\",\"gnote\":\"\",\"groupAvatar\":\"\",\"groupName\":\"\",\"id\":\"100010_pc\",\"msgId\":\"" + nowTime2 + "\",\"msgType\":\"2\",\"name\":\"null\",\"ndisturb\":-1,\"note\":\"\",\"recver\":\"100010\",\"sender\":\"900030643\",\"standby1\":\"{\\\"alarmCode\\\":\\\"tagId_25130_warn_high\\\",\\\"answer\\\":\\\"用户没有输入现象的解决方案\\\",\\\"mId\\\":\\\"a261266624504bd1bad14f9d02efcb6d\\\",\\\"mName\\\":\\\"智能工业服务\\\",\\\"ppId\\\":900030643,\\\"ppName\\\":\\\"示例物联网外网测试号\\\",\\\"productNum\\\":\\\"139100001064\\\",\\\"question\\\":\\\"型号为jhk的qq点位2预警低\\n\\n因故障现象未知，以下是知识机器人推荐的解决方案：如要获得更精准的解决方案请在点位配置时填写故障现象描述。\\\",\\\"robotName\\\":\\\"预警机器人\\\",\\\"answerUrl\\\":\\\"http://ec.sample.example:10000/Robot/question/setGoodQuestion?questionId=40288128604e67ed01610ddbb599001a\\\",\\\"type\\\":\\\"8\\\"}\",\"standby2\":\"\",\"top\":-1},\"port\":1976,\"session\":2818681024},\"state\":0}";
                        }

                        // Variant 2: an alarm-high question with an empty answer and an empty
                        // answerUrl.
                        if (counter % 4 == 2)
                        {
                            zhou = " {\"info\":\"\",\"params\":{\"context\":101756,\"msgs\":{\"avatar\":\"null\",\"content\":\"报警模块自动发送\",\"gnote\":\"\",\"groupAvatar\":\"\",\"groupName\":\"\",\"id\":\"100010_pc\",\"msgId\":\"" + nowTime2 + "\",\"msgType\":\"2\",\"name\":\"null\",\"ndisturb\":-1,\"note\":\"\",\"recver\":\"100010\",\"sender\":\"900030643\",\"standby1\":\"{\\\"alarmCode\\\":\\\"tagId_25130_warn_high\\\",\\\"answer\\\":\\\"\\\",\\\"mId\\\":\\\"a261266624504bd1bad14f9d02efcb6d\\\",\\\"mName\\\":\\\"智能工业服务\\\",\\\"ppId\\\":900030643,\\\"ppName\\\":\\\"示例物联网外网测试号\\\",\\\"productNum\\\":\\\"139100001064\\\",\\\"question\\\":\\\"型号为jhk的qq点位2告警高\\\",\\\"robotName\\\":\\\"告警机器人\\\",\\\"answerUrl\\\":\\\"\\\",\\\"type\\\":\\\"8\\\"}\",\"standby2\":\"\",\"top\":-1},\"port\":1976,\"session\":2818681024},\"state\":0}";
                        }

                        // Variant 3: a warning with a stated symptom but an empty answer and an
                        // empty answerUrl.
                        if (counter % 4 == 3)
                        {
                            zhou = " {\"info\":\"\",\"params\":{\"context\":101756,\"msgs\":{\"avatar\":\"null\",\"content\":\"报警模块自动发送\",\"gnote\":\"\",\"groupAvatar\":\"\",\"groupName\":\"\",\"id\":\"100010_pc\",\"msgId\":\"" + nowTime2 + "\",\"msgType\":\"2\",\"name\":\"null\",\"ndisturb\":-1,\"note\":\"\",\"recver\":\"100010\",\"sender\":\"900030643\",\"standby1\":\"{\\\"alarmCode\\\":\\\"tagId_25130_warn_high\\\",\\\"answer\\\":\\\"\\\",\\\"mId\\\":\\\"a261266624504bd1bad14f9d02efcb6d\\\",\\\"mName\\\":\\\"智能工业服务\\\",\\\"ppId\\\":900030643,\\\"ppName\\\":\\\"示例物联网外网测试号\\\",\\\"productNum\\\":\\\"139100001064\\\",\\\"question\\\":\\\"型号为tyu的测试1点位1预警高,现象为有现象,无解决方案情况\\\",\\\"robotName\\\":\\\"预警机器人\\\",\\\"answerUrl\\\":\\\"\\\",\\\"type\\\":\\\"8\\\"}\",\"standby2\":\"\",\"top\":-1},\"port\":1976,\"session\":2818681024},\"state\":0}";
                        }
                        // The increment comes after zhou is chosen, so the branch taken uses the
                        // value before it; from 3 the next value is 4, and 4 % 4 = 0 returns to
                        // variant 0.
                        counter++;

                        #region 报警模块的提示JSON
                        //报警模块的提示JSON
                        var alarmNewMessageJson = JObject.Parse(zhou);
                        var alarmNewMessageState = alarmNewMessageJson["state"].ToString();
                        var alarmNewMessageParams = alarmNewMessageJson["params"].ToString();
                        if (alarmNewMessageState == "0")
                        {
                            /**警報訊息顯示*/
                            Func.SendNewMessage sendNewMsg = new Func.SendNewMessage(JObject.Parse(JObject.Parse(alarmNewMessageParams)["msgs"].ToString()), buf);
                            // Unlike cases "8" and "9", Standby1Type is set to "8" before the
                            // update call, so UpdateAlarmNewMessageUI13 receives it already
                            // filled.
                            sendNewMsg.Standby1Type = "8";
                            UpdateAlarmNewMessageUI13(ref sendNewMsg, true);
                        }
                        #endregion
                    }
                    break;
                // AI robot solution push: standby1 carries type "30", an answer and an empty
                // question, and the message goes to UpdateAlarmNewMessageUI2.
                case "30":
                    {
                        var nowTime2 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        // The trailing comment belongs to the whole string; msgId is again the
                        // current second.
                        var js2 = " {\"info\":\"\",\"params\":{\"context\":101756,\"msgs\":{\"avatar\":\"null\",\"content\":\"报警模块自动发送\",\"gnote\":\"\",\"groupAvatar\":\"\",\"groupName\":\"\",\"id\":\"100010_pc\",\"msgId\":\"" + nowTime2 + "\",\"msgType\":\"2\",\"name\":\"null\",\"ndisturb\":-1,\"note\":\"\",\"recver\":\"100010\",\"sender\":\"900030643\",\"standby1\":\"{\\\"alarmCode\\\":\\\"tagId_25130_warn_high\\\",\\\"answer\\\":\\\"型号为K132的数据采集器电压过高,现象为爆表了的解决方案\\\",\\\"mId\\\":\\\"a261266624504bd1bad14f9d02efcb6d\\\",\\\"mName\\\":\\\"智能工业服务\\\",\\\"ppId\\\":900030643,\\\"ppName\\\":\\\"示例物联网外网测试号\\\",\\\"productNum\\\":\\\"139100001064\\\",\\\"question\\\":\\\"\\\",\\\"robotName\\\":\\\"预警机器人\\\",\\\"answerUrl\\\":\\\"http://ec.sample.example:10000/Robot/question/setGoodQuestion?questionId=40288128604e67ed01610ddbb599001a\\\",\\\"type\\\":\\\"30\\\"}\",\"standby2\":\"\",\"top\":-1},\"port\":1976,\"session\":2818681024},\"state\":0}"; //报警模块的提示JSON
                        var alarmNewMessageJson = JObject.Parse(js2);
                        var alarmNewMessageState = alarmNewMessageJson["state"].ToString();
                        var alarmNewMessageParams = alarmNewMessageJson["params"].ToString();
                        if (alarmNewMessageState == "0")
                        {
                            /**警報訊息顯示*/
                            Func.SendNewMessage sendNewMsg = new Func.SendNewMessage(JObject.Parse(JObject.Parse(alarmNewMessageParams)["msgs"].ToString()), buf);
                            // The "30" set here matches the type inside standby1, and it is
                            // assigned before UpdateAlarmNewMessageUI2 reads the message.
                            sendNewMsg.Standby1Type = "30";
                            UpdateAlarmNewMessageUI2(ref sendNewMsg, true);
                        }
                    }
                    break;
                // Cloud office new-form sample: standby1 carries type "10" and form status "1".
                case "1":
                    {
                        var nowTime2 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        var js2 = " {\"info\":\"\",\"params\":{\"context\":101756,\"msgs\":{\"avatar\":\"null\",\"content\":\"云办公通知\",\"gnote\":\"\",\"groupAvatar\":\"\",\"groupName\":\"\",\"id\":\"100010_pc\",\"msgId\":\"" + nowTime2 + "\",\"msgType\":\"2\",\"name\":\"null\",\"ndisturb\":-1,\"note\":\"\",\"recver\":\"100010\",\"sender\":\"900030643\",\"standby1\":\"{\\\"cloudAccount\\\":\\\"900030643\\\",\\\"flowApplicationFormCreateAvatar\\\":\\\"http://attachmentpublic.s3.cn-north-1.amazonaws.com.cn/9A17617C-26E2-46C1-AE02-342A75C34090.png\\\",\\\"flowApplicationFormCreateId\\\":\\\"108578\\\",\\\"flowApplicationFormCreateName\\\":\\\"testuser\\\",\\\"flowApplicationFormId\\\":\\\"419084020467367936\\\",\\\"flowApplicationFormName\\\":\\\"5680c471f2744d9e99eb709d4759a6f2\\\",\\\"flowApplicationFormStatus\\\":\\\"1\\\",\\\"mId\\\":\\\"5680c471f2744d9e99eb709d4759a6f2\\\",\\\"mName\\\":\\\"云办公\\\",\\\"moduleId\\\":\\\"5680c471f2744d9e99eb709d4759a6f2\\\",\\\"ppId\\\":\\\"900030643\\\",\\\"ppName\\\":\\\"示例物联网外网测试号\\\",\\\"type\\\":\\\"10\\\"}\",\"standby2\":\"\",\"top\":-1},\"port\":1976,\"session\":2818681024},\"state\":0}";

                        // Same three-level parse as the alarm cases: outer object, then params,
                        // then msgs.
                        var cloudOfficeNewMessageJson = JObject.Parse(js2);
                        var cloudOfficeNewMessageState = cloudOfficeNewMessageJson["state"].ToString();
                        var cloudOfficeNewMessageParams = cloudOfficeNewMessageJson["params"].ToString();
                        if (cloudOfficeNewMessageState == "0")
                        {
                            /**云办公订单消息*/
                            Func.SendNewMessage sendNewMsg = new Func.SendNewMessage(JObject.Parse(JObject.Parse(cloudOfficeNewMessageParams)["msgs"].ToString()), buf);
                            // Standby1Type "10" matches the type field inside standby1 and is set
                            // before the UI method runs.
                            sendNewMsg.Standby1Type = "10";
                            // formId and formName start empty and are passed by ref, so
                            // UpdateOfficeEventNewMessageUI can write values back; this handler
                            // does not read them afterward.
                            string formId = "";
                            string formName = "";
                            UpdateOfficeEventNewMessageUI(ref sendNewMsg, ref formId, ref formName, true);
                        }
                    }
                    break;
                // Robot share-link sample: standby1 carries type "13" with title, introduce and
                // content fields plus an image path.
                case "2":
                    {
                        var nowTime3 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        var js3 = " {\"info\":\"\",\"params\":{\"context\":101756,\"msgs\":{\"avatar\":\"null\",\"content\":\"消息模块自动发送\",\"gnote\":\"\",\"groupAvatar\":\"\",\"groupName\":\"\",\"id\":\"100010_pc\",\"msgId\":\"" + nowTime3 + "\",\"msgType\":\"2\",\"name\":\"null\",\"ndisturb\":-1,\"note\":\"\",\"recver\":\"100010\",\"sender\":\"900000001\",\"standby1\":\"{\\\"content\\\":\\\"3\\\",\\\"image\\\":\\\"img/handlogin/4/001_6_1.png\\\",\\\"introduce\\\":\\\"2\\\",\\\"mId\\\":\\\"0\\\",\\\"mName\\\":\\\"云企业智能机器人\\\",\\\"pageId\\\":\\\"525\\\",\\\"ppId\\\":\\\"900000001\\\",\\\"ppName\\\":\\\"示例智能科技有限公司\\\",\\\"revicer\\\":\\\"108578\\\",\\\"robotId\\\":\\\"0\\\",\\\"sender\\\":\\\"900000001\\\",\\\"title\\\":\\\"1\\\",\\\"type\\\":\\\"13\\\"}\",\"standby2\":\"\",\"top\":-1},\"port\":1976,\"session\":2818681024},\"state\":0}";
                        var cloudOfficeNewMessageJson2 = JObject.Parse(js3);
                        var cloudOfficeNewMessageState2 = cloudOfficeNewMessageJson2["state"].ToString();
                        var cloudOfficeNewMessageParams2 = cloudOfficeNewMessageJson2["params"].ToString();
                        if (cloudOfficeNewMessageState2 == "0")
                        {
                            /**机器人分享链接推送消息类型13*/
                            Func.SendNewMessage sendNewMsg = new Func.SendNewMessage(JObject.Parse(JObject.Parse(cloudOfficeNewMessageParams2)["msgs"].ToString()), buf);
                            // "13" matches the type inside standby1 and is assigned before
                            // UpdateRobotShareEventNewMessageUI is called.
                            sendNewMsg.Standby1Type = "13";
                            // title and image go in empty and by ref, so the update method may
                            // fill them; nothing below reads them.
                            string title = "";
                            string image = "";
                            UpdateRobotShareEventNewMessageUI(ref sendNewMsg, ref title, ref image, true);
                            var shareImage = Properties.Resources.fen_xiang_lian_jie_tu_pian;
                        }
                    }
                    break;
            }
            #endregion
        }

        //打开链接功能测试
        private void button2_Click(object sender, EventArgs e)
        {
            // Tests cloud office approval and share-link messages against one recipient; buf plays
            // the same placeholder role as in button21_Click.
            var buf = new byte[1];

            // Only "1", "5", "3" and "2" are handled here; any other text leaves the switch with
            // no effect.
            var messageType = textBox1.Text;//, -1为系统消息, 0 DZR新消息, 1为系统提示, 2 为选择列表; 3选择列表不发触发器, 5为披露消息, 6跨公司分享展开通知，10云办公新消息, 11云办公审批, 12云办公审批结果, 13分享连接推送,14文件发送消息,15发送版本更新请求,16客户端版本更新推送,17点对点音视频请求,18订单通知,19文件.zip消息,20宠物生成,21宠物成长,22宠物退出,23宠物更新背包,24宠物语音,25签到,26中台推送消息,27公司与文件助手的消息,28公司通讯录,29产品数据上传失败提醒,30AI机器人推送告警解决方案
            switch (messageType)
            {
                // New approval form for recipient 108578: standby1 type "10", status "1", module
                // 60271 and form 419084020467367936. Cases "5" and "3" refer to this same form.
                case "1":
                    {
                        var nowTime2 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        var js2 = " {\"info\":\"\",\"params\":{\"context\":101756,\"msgs\":{\"avatar\":\"null\",\"content\":\"云办公通知\",\"gnote\":\"\",\"groupAvatar\":\"\",\"groupName\":\"\",\"id\":\"100010_pc\",\"msgId\":\"" + nowTime2 + "\",\"msgType\":\"2\",\"name\":\"null\",\"ndisturb\":-1,\"note\":\"\",\"recver\":\"108578\",\"sender\":\"900000000\",\"standby1\":\"{\\\"cloudAccount\\\":\\\"900000000\\\",\\\"flowApplicationFormCreateAvatar\\\":\\\"http://attachmentpublic.s3.cn-north-1.amazonaws.com.cn/9A17617C-26E2-46C1-AE02-342A75C34090.png\\\",\\\"flowApplicationFormCreateId\\\":\\\"108578\\\",\\\"flowApplicationFormCreateName\\\":\\\"testuser\\\",\\\"flowApplicationFormId\\\":\\\"419084020467367936\\\",\\\"flowApplicationFormName\\\":\\\"0\\\",\\\"flowApplicationFormStatus\\\":\\\"1\\\",\\\"mId\\\":\\\"0\\\",\\\"mName\\\":\\\"云办公\\\",\\\"moduleId\\\":\\\"60271\\\",\\\"ppId\\\":\\\"900000000\\\",\\\"ppName\\\":\\\"重庆测试科技有限公司\\\",\\\"type\\\":\\\"10\\\"}\",\"standby2\":\"\",\"top\":-1},\"port\":1976,\"session\":2818681024},\"state\":0}";

                        var cloudOfficeNewMessageJson = JObject.Parse(js2);
                        var cloudOfficeNewMessageState = cloudOfficeNewMessageJson["state"].ToString();
                        var cloudOfficeNewMessageParams = cloudOfficeNewMessageJson["params"].ToString();
                        if (cloudOfficeNewMessageState == "0")
                        {
                            /**云办公订单消息*/
                            Func.SendNewMessage sendNewMsg = new Func.SendNewMessage(JObject.Parse(JObject.Parse(cloudOfficeNewMessageParams)["msgs"].ToString()), buf);
                            // Standby1Type must be set before UpdateOfficeEventNewMessageUI so the
                            // update uses type "10".
                            sendNewMsg.Standby1Type = "10";
                            string formId = "";
                            string formName = "";
                            UpdateOfficeEventNewMessageUI(ref sendNewMsg, ref formId, ref formName, true);
                        }
                    }
                    break;

                // Sends no JSON. It hands an approval result for the form announced by case "1"
                // straight to the status updaters.
                case "5":
                    {
                        //模拟聊天窗口同意审批的信息
                        var cloudOfficeNewMessageJson2 = "testuser;2019-07-19 16:29:51;testuser的0需要您的审批;审批同意";
                        ((RightPanel.RobotChat)RightPanelForm[PanelName.RobotChat]).UpdateCloudOfficeStatus("900000000", "60271", "419084020467367936", cloudOfficeNewMessageJson2);
                        // Same arguments as the line above, so both views show the same status.
                        this.leftnotice.UpdateCloudOfficeStatus("900000000", "60271", "419084020467367936", cloudOfficeNewMessageJson2);
                    }
                    break;
                // Rejection sample for the same form as case "1": status "2" and standby1 type
                // "16".
                case "3":
                    {
                        var nowTime3 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        //reject
                        var js3 = " {\"info\":\"\",\"params\":{\"context\":101756,\"msgs\":{\"avatar\":\"null\",\"content\":\"云办公通知\",\"gnote\":\"\",\"groupAvatar\":\"\",\"groupName\":\"\",\"id\":\"100010_pc\",\"msgId\":\"" + nowTime3 + "\",\"msgType\":\"2\",\"name\":\"null\",\"ndisturb\":-1,\"note\":\"\",\"recver\":\"108578\",\"sender\":\"900000000\",\"standby1\":\"{\\\"cloudAccount\\\":\\\"900000000\\\",\\\"flowApplicationFormCreateAvatar\\\":\\\"http://attachmentpublic.s3.cn-north-1.amazonaws.com.cn/9A17617C-26E2-46C1-AE02-342A75C34090.png\\\",\\\"flowApplicationFormCreateId\\\":\\\"108578\\\",\\\"flowApplicationFormCreateName\\\":\\\"testuser\\\",\\\"flowApplicationFormId\\\":\\\"419084020467367936\\\",\\\"flowApplicationFormName\\\":\\\"0\\\",\\\"flowApplicationFormStatus\\\":\\\"2\\\",\\\"mId\\\":\\\"0\\\",\\\"mName\\\":\\\"云办公\\\",\\\"moduleId\\\":\\\"60271\\\",\\\"ppId\\\":\\\"900000000\\\",\\\"ppName\\\":\\\"重庆测试科技有限公司\\\",\\\"type\\\":\\\"16\\\"}\",\"standby2\":\"\",\"top\":-1},\"port\":1976,\"session\":2818681024},\"state\":0}";

                        var cloudOfficeNewMessageJson2 = JObject.Parse(js3);
                        var cloudOfficeNewMessageState2 = cloudOfficeNewMessageJson2["state"].ToString();
                        var cloudOfficeNewMessageParams2 = cloudOfficeNewMessageJson2["params"].ToString();
                        if (cloudOfficeNewMessageState2 == "0")
                        {
                            /**云办公订单消息*/
                            Func.SendNewMessage sendNewMsg2 = new Func.SendNewMessage(JObject.Parse(JObject.Parse(cloudOfficeNewMessageParams2)["msgs"].ToString()), buf);
                            // "16" here matches the standby1 type, and it reaches the same
                            // UpdateOfficeEventNewMessageUI path as new forms; the form status in
                            // standby1 is what differs.
                            sendNewMsg2.Standby1Type = "16";
                            string formId = "";
                            string formName = "";
                            UpdateOfficeEventNewMessageUI(ref sendNewMsg2, ref formId, ref formName, true);
                        }
                    }
                    break;

                // Share-link sample like case "2" in button21_Click, but addressed to recipient
                // 108578 from sender 900000000, with id 108578_pc.
                case "2":
                    {
                        var nowTime3 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        var js3 = " {\"info\":\"\",\"params\":{\"context\":101756,\"msgs\":{\"avatar\":\"null\",\"content\":\"消息模块自动发送\",\"gnote\":\"\",\"groupAvatar\":\"\",\"groupName\":\"\",\"id\":\"108578_pc\",\"msgId\":\"" + nowTime3 + "\",\"msgType\":\"2\",\"name\":\"null\",\"ndisturb\":-1,\"note\":\"\",\"recver\":\"108578\",\"sender\":\"900000000\",\"standby1\":\"{\\\"content\\\":\\\"3\\\",\\\"image\\\":\\\"img/handlogin/4/001_6_1.png\\\",\\\"introduce\\\":\\\"2\\\",\\\"mId\\\":\\\"0\\\",\\\"mName\\\":\\\"云企业智能机器人\\\",\\\"pageId\\\":\\\"525\\\",\\\"ppId\\\":\\\"900000000\\\",\\\"ppName\\\":\\\"示例智能科技有限公司\\\",\\\"revicer\\\":\\\"108578\\\",\\\"robotId\\\":\\\"0\\\",\\\"sender\\\":\\\"900000000\\\",\\\"title\\\":\\\"1\\\",\\\"type\\\":\\\"13\\\"}\",\"standby2\":\"\",\"top\":-1},\"port\":1976,\"session\":2818681024},\"state\":0}";
                        var cloudOfficeNewMessageJson2 = JObject.Parse(js3);
                        var cloudOfficeNewMessageState2 = cloudOfficeNewMessageJson2["state"].ToString();
                        var cloudOfficeNewMessageParams2 = cloudOfficeNewMessageJson2["params"].ToString();
                        if (cloudOfficeNewMessageState2 == "0")
                        {
                            /**机器人分享链接推送消息类型13*/
                            Func.SendNewMessage sendNewMsg = new Func.SendNewMessage(JObject.Parse(JObject.Parse(cloudOfficeNewMessageParams2)["msgs"].ToString()), buf);
                            // Set before the update call so UpdateRobotShareEventNewMessageUI sees
                            // type "13".
                            sendNewMsg.Standby1Type = "13";
                            string title = "";
                            string image = "";
                            UpdateRobotShareEventNewMessageUI(ref sendNewMsg, ref title, ref image, true);
                            var shareImage = Properties.Resources.fen_xiang_lian_jie_tu_pian;
                        }
                    }
                    break;
            }
        }

        //测试服务端推送系统提示
        private void 模拟报警ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // button2_Click reads neither sender nor e, so null arguments are harmless. The sample
            // still depends on the current textBox1 text, and with empty text the menu item does
            // nothing.
            button2_Click(null, null);
        }

        /// <summary>
        /// Runs when the pointer leaves the chat list.
        /// </summary>
        private void chatListBox1_MouseLeave(object sender, EventArgs e)
        {
            // Clearing the pressed state here means a press that began inside the list does not
            // persist after the pointer moves off it.
            chatListBox1.ClearPressDown();
        }

        /// <summary>
        /// Releases the designer container's components only on an explicit dispose, not during
        /// finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is null when the designer created no container, so the check prevents a
            // NullReferenceException.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The base call runs whether or not disposing is true, so the form's own handle and
            // controls are still released through SkinMain.
            base.Dispose(disposing);
        }
    }
}
