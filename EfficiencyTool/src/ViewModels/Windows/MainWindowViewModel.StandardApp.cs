/*
 * Seeds the action database for one process name with a default layout of grid slots. Six
 * ready-made actions come first: three keyboard shortcuts and three program launches. Thirty empty
 * placeholder records follow. Each record is stored with a Page and an Index, and one local
 * counter pair advances through them in insertion order, so the sequence of inserts decides where
 * every action lands. Keyboard actions reuse one key list, which is cleared and refilled before
 * each one; this works because each list is turned into a JSON string before the next change.
 */
using EfficiencyTool.Common;
using EfficiencyTool.Common.Command;
using EfficiencyTool.Common.Enums.Config;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Extends.EventArgs;
using EfficiencyTool.Common.Interfaces.MessageModels;
using EfficiencyTool.Common.Models;
using EfficiencyTool.Common.Models.Configs;
using EfficiencyTool.Common.MVVM;
using EfficiencyTool.Common.Services;
using EfficiencyTool.Common.Tasks;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Device;
using EfficiencyTool.ViewModels.Pages;
using EfficiencyTool.ViewModels.Windows.Guide;
using EfficiencyTool.ViewModels.Windows.SendWindow;
using EfficiencyTool.ViewModels.Windows.Snap;
using EfficiencyTool.ViewModels.Windows.Steps;
using GongSolutions.Wpf.DragDrop;
using IconPacks;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Folding;
using Microsoft.WindowsAPICodePack.Dialogs;
using Quicker.Server;
using RegisterAndLog;
using Stylet;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using EfficiencyTool.Common.Helpers;
using QLog = EfficiencyTool.Common.Utils.QLog;
using MessageBox = System.Windows.MessageBox;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Models.Settings;

namespace EfficiencyTool.ViewModels.Windows
{
    public partial class MainWindowViewModel : ViewModelBase, IHandle<Dictionary<string,object>>, IDropTarget
    {
        #region 新版标准流程创建接口
        /// <summary>
        /// The page and index arguments give the first slot to fill. Because they are value
        /// parameters, the caller's variables are not moved by the increments below. Every record
        /// gets appName as its ProcessName and is written through db.Insert with false as its
        /// second argument. Example: starting at page 0, index 0, the six actions fill indices 0–5
        /// on page 0. The placeholders then fill 6–11 on page 0 and 0–11 on pages 1 and 2, and the
        /// counters finish at page 3, index 0.
        /// </summary>
        private void CreateStandardApp(string appName, ActionInfoSqliteHelper db, int page, int index)
        {
            // Key entries for a Keyboard action. The list is serialized into the action's input
            // variable, and it is reused for the later shortcut records after being cleared.
            List<EfficiencyTool.Common.Models.DataStructures.SimulateKeysInfo> vaObj = new List<Common.Models.DataStructures.SimulateKeysInfo>();
            // The key text joins LWin and E with the full-width plus sign "＋", not ASCII "+". The
            // later shortcuts use the same character.
            vaObj.Add(new Common.Models.DataStructures.SimulateKeysInfo
            {
                Type = SimulateKeysType.Text,
                Value = $"LWin＋E"
            });
            // A record's Json holds a serialized list of ActionList steps. This record has a
            // single Keyboard step.
            List<EfficiencyTool.Common.Models.DataStructures.ActionList> actionLists = new List<Common.Models.DataStructures.ActionList>();
            actionLists.Add(new Common.Models.DataStructures.ActionList()
            {
                ActionType = Common.Enums.ActionType.Keyboard,
                InputVariables = new List<VariableInfo>(){
                    new VariableInfo()
                    {
                        // The input is marked as constant text. Its Value is the key list already
                        // turned into JSON, so the key entries end up as a JSON string nested
                        // inside the record's own Json.
                        Type = Common.Enums.LanguageKey.文本,
                        ValueType =  Common.Enums.VariableValueType.ConstValue,
                        Value = JsonUtil.ObjectToJson(vaObj),
                    }
                }
            });
            // Each record gets a new Guid as its Id, a title looked up through GetTitle from an
            // English key, and the current Page and Index. Icon is set here from an inline string
            // literal.
            db.Insert(new Common.Models.DBs.ActionInfo()
            {
                Id = Guid.NewGuid().ToString(),
                ProcessName = appName,
                Category = Common.Enums.ActionCategory.闭环动作,
                Icon = "iVBORw0KGgoAAAANSUhEUgAAACAAAAAgCAYAAABzenr0AAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8YQUAAAAJcEhZcwAADsMAAA7DAcdvqGQAAAQISURBVFhH7ZbtT1tVHMf7X/gv+JhMkQ18Y5AytzHY1pYN2TLdky5GnXvhG42J8YXZErMsU6eGdEMriLVuhNlVSrsWSh/GgD4hm/JUybRjLLa3QNvbrnw9v8vtDtCmaaXpq32TT3Jyz/39vt977zknV/FYj5VVSKvwhi4rUBRaRWT2smKLXFoe5TUqRLlDTLcrUAr3zUpg7hww+0npzH3llW25Ji4oUAyT2icw39cIhM4Af7zz/5j8ALItF6Y/RtH8eYo1entTyLZcuHMSlUS25cLtN1FJZFsu3D7OJiqHbMuFiaOoJLItFybeYBOVQ7blwu+HsZGVcU6mFILra/P1lm25MH4IWVaCB5EJHETa34aUrw1J72tIjpWGyGqolno8ZL2o51oP2ZYL421soo0ZU2ErEqMHELvZgohLgwdDaiw41LjvUBUF3Us1EbdG6hFnvagn9UZw1Ue25UKwFSuBVjz07Ud8pAVRtxo6mxlq3V+bgnpEXSqpZ5r1XgkcYCFa8wVgk/4WpLwaLN5UYd7ejKaOEF66OL0pqMf8QLPUMzWmQYZ5ILCfB3C73RGPxwO3ywWn0wmHw4HBgUEM2O2w2WywWq2w9FvQbzaj77c+9BjNeY0KEb6xG4J7D8RRFQugZgE0PACZp9PporluNOY1KUTYuguCswniyF5kfPsAv2rNG2BPTo0TiQTGp+6h4bQetSc7c4jH49J9v167ltekEGHrDhagkQVoRsa7hwXYywPQa88GIIJTYSjf70bNW9+vgwKkUin09vYiZFJirq8Bd82r0JiuzRjrmeFUDmHLdghDOyHe2s0CNAG+Zh6AvvnGAPXvdWLbiY51LC8vSwF6rvbggX07Ys4diHtWoTFd+5v9pNR+cSeHsEUJwfEqxOGdyIyxfwlvIw9ACy4bIDj5D155V4etx7XrOabF0tISRFHE1StXELHXIeGuR/qWUoLG0YE6hM0vo+Z8MAe6LgzWQfTUIzPSAIw28AC02rMBTpzpRfWx9lyOtmNxcVEK8IvBgOiNaiSHtiHjqZGgsWCrRthUha2fe3MIX6+S5kXnag2Ga3kA2moUYOFfAVVHvpX5RsJgDUjQOBaLIZlMwqDXQ7A8DXHwGWScz0rQOMauzRufQvXZ4RzuGZ+U5rM1cD3H/wlpn1OAmbsLeOH1rx9hsPql105Pru/3QRAEKYC++yeePo9e/MyJjchT+UWHTPYT7Dr9HZ4//CVaPux6ZE5PTubRaFQK0N31Y+GGpYpOOApAzZ3+GWw5dAFHPv1ZWvVrQxAUsquzs7wB6HilAARtM3dgFh9dNEkLjkJlIXPiB52uvAFMJpN0vNIJR4cM7XPaarTaacHRN6fXTk9O5h2XLi3LpWWQQvEf1dtcFnFuD70AAAAASUVORK5CYII=",
                Json = JsonUtil.ObjectToJson(actionLists),
                Title = GetTitle("Resource Manager"),
                Page = page,
                Index = index
            }, false);
            // Moves to the next slot. The fixed records below only increment and never check for
            // the end of a page.
            index++;

            // A fresh list, so this record's Json contains only the launch step. The previous list
            // was already serialized into the record inserted above.
            actionLists = new List<Common.Models.DataStructures.ActionList>();
            // The launch step comes from GetRunScript with the program name. The Notepad and Task
            // Manager records below follow the same pattern.
            actionLists.Add(GetRunScript("mspaint", false));
            db.Insert(new Common.Models.DBs.ActionInfo()
            {
                Id = Guid.NewGuid().ToString(),
                ProcessName = appName,
                Category = Common.Enums.ActionCategory.闭环动作,
                Icon = "iVBORw0KGgoAAAANSUhEUgAAACAAAAAgCAYAAABzenr0AAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8YQUAAAAJcEhZcwAADsMAAA7DAcdvqGQAAAicSURBVFhH3Zd7TFvXHcfZIk2alGpr10mVNk3Kli7R2mptqbKmGVvaTk2WB2nShCRNUppHl7QJCWtDng3kQU0aIIR3IBgHMAabNwYTwNjGYAHGBgzYPGwMxjbGvG3ACQnku981d0undlqzKv1jX+lI5t5zz+f8nufg838tnTh+fbeUN9lZFuNp5J30VHECCkVBb+zm7v7tEnbKk5U2L2JZtzQFA/Vc9Emj0JYZhNprW+8Wnngjj/v+yqfZaU9OjZnnlnSIr81Z6hNgVX6JPvEpGPiHH9ZHv3e/4PgadUrAih+zU5+c2oo4+n75DdhqOTBLzqBXdAya5L2QnF+/kHXgtTB22pNTc87nYkP5ZfTdOQ9DwafQcA+h5ssdKD61DoIja0rYad9O+4Utyz/M1YYE5mgqAgUazQeC5rkPstXYx2/C3qxGy57Mhoo9Garw92/X+zLzr/j5/KAiOThDmXoAqlsHIYsLhOSLAIjDtjQVnHznLe+i30b7ha0HCa4JKetEdssg1NYJdA67MT7txtSwCuNTTphGJlFvHkVuiwWnS1qxm6ds3XWr+khRQX6/XCZ7mHXj/ANR2HZT4bmNe9hl/7sOiNo+Jnh7bF0fukamMXXvAcY89+GcuQ+Hy4U5zREsNO+GR74Os/ItGG6Nhnncg4FJD7S0yYjiOojFYggEAsRcjxq7tP2FX5NXfsQu/591IK/tFwRP4tQYYRybwdTdBxidnYNjeg5D7nuwue5huvU05rUfYmG0BvPdoViQv47hwjWQ6ofQ7nCjY8gFiVQOiUSCuLg4HD17qTxs7VNPMWFhMd8sgq8+lKdDUacDLrLYPj0F46QdtfZaiEw8dIz2wzJ5F7PaICxY+Zg3ReGhPQ8LkuehLw5EflMftPYpNFnGkZqWhjQa16KuY3M4H9siBH4s5ptF8FUMXNE3hkmyemRmDundHCTpzyK24zOENPgjtiUcBqcbQ70FmJf6Yr76VcyX/BIPi56BReSHYsqBpsFJlDW0ISEhAREREbglFCNRosW25MoUFvV1EXwpuZ0nI/gEwZ0EZ1yeYrgA1bAE+gm1dxOnpR9BZrCje8QNnTYP9tJ1uC98GiOCFagoS0ZOgwktHc2wJ7+FqsRPcC06GpnKXtSZRnA8V4WtiXe8FfI1ETxa0GrDBCXZ8FdindgZivZxFa7rjiNYsRlnq4Mg73ZQFUyjbchNv4chauwDT9aFDGUPqtt6MMZ9G67iINij/oDKxBPgN5ghNY4iq8mEdxMqkljkIxHc/1SZ3ptow2S5neBW111vrAtNOQiu24Cjir/gk8oNSJVLoTQ6Ce7yxrrZOoVGcnn9wARqzeMwSmPgog1MCg/CEPwsxLeuQNBsQYnBgereYWyJlxhZ7CNRqVU0WycX3V4lgTOVWqe6CX0THqqCWdTRh0KVETl1RgjJxQ3mMWhslGgEVlkmUNc/DgU9k9HGptLXwlV0GIOcF9H28U+RWSZFltqCXJ0dCtMYswEPi10UwZedFHcuWi8pgTsrCW5ePEYPbYEpKpxiPQO9cxod1HiY8uqkBOyiv5nfatqAkqxm8qaaXNysvgN3yuuYEu5Hz8nnID/nh5uyXvC1g8hqsaKqdwT+ceVzLHpR1OFChTobHOT2kXgOPJXF3jF+cj9sf1qOqg47dATTUbwNBOZRmYUUaXGxXIf6/lFy/bh34YoeJ8wlp+HO3Umx94Xu2M/A52cgWWEEr3kQXPKCmHqEf2yZg0Uvinq7pp0WZ+LtSIrEVOxljOx9B44Nr8Kwzx/ZlFhMrJmkS6Dfu9Jrb+zkKnwD0hQnPuKr0ED1XtEzgvLOQbjS1sAlCoTp3K8gv/A2Yqu7cbPejKSGftxqGoBA04/NseIaFr0oOlg8Nko4E8W61zYKXUwkht5cCdO7fhCVNSCvyeyNNROGwMx6EHwp+6nPjlRZRVG7FZIuJxqVeZjOWIeRpLXQ//05pAmEiK7qRjxt4HqtCenkBY6kFZtulJ5gP1/U30QtlPV3/xXrNrK2Sm+DoK4XRQRvpWRjMp2J+UGymCzfyHxH8D8GpMog7XWiSO9Af/5RuHMCYL70PKou+yOivBPX5UZE0rgmMyK3zYadyRXYFFP6cy/4nzoo1HpLjnGxt4fT6BmdIasc+KKyE2dLW70QjW2SYmjHPp4SBNfs4Sog1A543V/Y0gNX+p8xkf5XGM4sQ1x2AcIlnbhK4HBpD2KVfUhVdjPwTBb7SHSee/onZr3HK3PiaagcPy/TYfftujw6Uv0p5vuC85vRRM/llO2KvlFIqKZrjBT3bidZZkdddQams/1hvfoSnfc7cKGoDVcqu3GRQsCpYarAgl3Jd7AxpmQ1i30kukyUKEyj3v6eTi7fl6li4MfY1z4U81VBIjVUlO2l+mGU0Cikg0qkG6K7gc2b4eacA3DdXo/e0JXg8MtwrrgdFyu7wJH2IkNjweHbcgYeyi7576KbzHq6yZTQTcZGN5nzBP8J+8orijlP2DKASnJ1fscQhNRQmJadqbUijUrrtrIFM7w3MRyzCsVXA/GZSIvQOwZEKkzIbB7Afq6UgYezyz2eCB5yieqd6XQFHQ7kkLv5rNUpjQPeDJeKE+Gm7td35UVc5FfhMiUfV03vZHrsSJQw8DPsco8ngi/ZlaagbsfUuRN57eRyspxLfZ2p6wSVGXF0UxrI3ovxpDWQxAchvroLcTV6HOLVMAmXRPCX2OX+N1G2h8QrulBJFVHSYfN2sgpKvFJKwvx2OwpVWsykvgZzxCsIvlmIjVFFTJ2nEPxldonvpu0pNUu335SGvHezWrMtuUqzNanSQuc5c6Qyh8p4duop62T875EbulW9Pkx4aNOVwif/j8ZX5UlbpbFf/d3E6RNhvluO5T7LPv5+dD/Lb7kr8RVoL/heJfhvaPyQffX9aJa7eoUj8oXyT4M5LxP8GfbxY8rH5x/W3xC5O67xLQAAAABJRU5ErkJggg==",
                Json = JsonUtil.ObjectToJson(actionLists),
                Title = GetTitle("MS Paint"),
                Page = page,
                Index = index
            }, false);
            index++;


            actionLists = new List<Common.Models.DataStructures.ActionList>();
            actionLists.Add(GetRunScript("notepad", false));
            db.Insert(new Common.Models.DBs.ActionInfo()
            {
                Id = Guid.NewGuid().ToString(),
                ProcessName = appName,
                Category = Common.Enums.ActionCategory.闭环动作,
                Icon = "iVBORw0KGgoAAAANSUhEUgAAACAAAAAgCAYAAABzenr0AAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8YQUAAAAJcEhZcwAADsMAAA7DAcdvqGQAAAnySURBVFhH1VYJUJTnGfaITVJN08GY2DbGaGMziWmapOm0NUpiGnNNGpvmQOVQFE2sihrjLYIxIiAqIIccItfussByX7sLe7Ane7CwF3tw7C7XAoJ4IwhP38XtZDI5mk7bTPvMPLP//rv/9zzv873f9/3T/q9w9cbISnVz64qGJsUzhj7lPO/tHwbqjvpf69sMjfFZKbYybqUrnXlBzFNyGdUS7unK+rpwiV6+g6fjrpbYuM/qLvFnex/7zyGpQRMmlEpvxKQmj2Uw8nAw8uRkJisfx2KjJnLYeYiIOj7KLMy/kZqd6SyuLjMUVZaK88pYuZXy8i/K5ZxtYmv9hyJn7U+9w/1r2FAqWWAbvupqatajhC9CNqccWcUVyCgqQ8LFXCRm5yE6ORmpDAaiEhNvZ7ILJ06npIzlFLAnE86nTMQlJ02kX0js2H0oIDY+atXPvMN+f6SpzVEgjBNvjY9j+Np1dA8No7WnH2KjBSViOTJKqxGdw8apbBaOJl9AbC4bUVksxDPYiM7Mw9msrJvpnLKxw7v/XO3vO/MF79D/HH7suqWXbt66dX10fHLw5iiGRm/j8ug4Lo/dweDtO+i/PYGu0QnYro1CPXAVPEc/WHo7MhoNiOFKcJRTg+2JmTjMLEO8SI9dIa/3B6yYcdA7/HfD90L5dKa+LXd0YnLcOXL9lmvkGpyXr8E+OAJz/zCM7iHoidreS2jsHoTE1Y/qjl5w7D3Is3Qj3eRCQksnTmjsOKmyIF+gxK7gV92BvjPDvBLfjc+4ytVXbo/f6btx021wD9/wiFkvXUEnGWkfvopWum6mezKXG/y2HlRYnOCYOpCtsyFF1Yo4hQnRMgMOiXQoMDsgbdRha5DvVTJw0ivx7QguFt5faXMJhkfHRlxXbrgsgyOjmt5ByLv6p6juHoCqawAShxsiRy/4VHmlvRtFZify9B1I0VgQKzfii4YWHOGr0WB3oVakxNZA3ztBvjPivDLfjkixLsQ6fG1I6x5qNgxctlICYzr3MKTOfvDbe6YERU43xT6Aus5elFtcYBs6kNVkRRqJn2s0IYaqPypsQgRPBdfQFRTVCrHVfxnIQJpX5pvxIZv3SLmtS6DovWQWOvvlQqdbq+geHNPQXCtprj0GSihStrEdBUSOuZPoANPQjostbUjRWnG20YxoSuBInRoVehu6hkZwsbgK2wL+gA0vz8zxSn0zjgg0B/hOt6Xc3i2uaOupL7V2qStanZO1bd0Udx+EnX2osnch39SJbH07Mpqp65tsSNdYkUSVn5HpES1pwediHcJq5TB098M1OIRkZjFCA/+IDa/MKvRKfR0BhYIns/UdDQyzoz7X2FmbZ3JUskwOVbm1CxxqsiKqtKzVgRIik8TTKe5EEvU03BniWaUJp5RGRCqMoCZGsc5CBgags3ciIacQOwNf8hio8Mp9FR+wuNMjxLqoZJ1dEK+xcJKarKWJTbaCtCarltFiRy5Vmk3MpZhZxg4waM4zm9uQqG7FKRKMpKqPi5pwTKidij68VoHG9q6pZatttdFmxMTu9b4eA1yv5FexniP0jZAZqg9LWpgRUj3ruMyQf0xmyIpvNBly9G0kZkc6LbFkEjynMk1VnkgVx8kNFHkzjtFy8zTdITIQWqNAQVMrbH0D0Lr6wFNqcIZ2xG1rf089MEvglfwSHzG5s0N5qvhPeOr8v/FUGaH12ou7iaF1muRoaUvbeRJNaDQiXmmguI04TYwhYU+n0+84QdVHkIHDVPlBWnZhNTLILA5KoBvtg8Pgy5RkIBeb3l2KwBUzJV7ZLxHEEb35fok0/y8cceKaMmmyf4U8JaBSnhRIjGpovhKvNCOWRE+RaBQ12Qmq2BN3hECDYwItwus1CCPxsDoNdlTJwNKY0Eud30J7hoMasLROhLisPAS+8QQCl98j9creRTBH8NA77Pq05y5UpSzP5SasZPITV+XXJxHPvFskvHhC3DR5gjr6CxI8TvF+ToKeeT7qmWsycIDED1DVB/kq7CceqpZCaumEqt2FBqsDtp4+sCu5iMvMwppXHqV9YNaXCaxh82a8n8/ftCChKG9hQmH8k8kl555OLUt8Nr086em08qg3GNyKcKrsMK8Rh2jwA/xG7KPrvTwl9tYqsY/mel+NHPup4fbxFNhZKUWmogXOgWGYewamlqDV6UImHd3RKUn48CUfbFh5v2zja3Om/8PA4ufTy9kPnmJkPBzLSHqEOP8MK+kXZ/OTHjrNOrkqu0r9GQmEVkimuJO4q1KC3SS0q0qKUIrbE/kO+u7hvsoGKG1ONNP23EApSCgBlbEVqfklOB4biTXL5yDk9QeUZOBHUwZWF4minsrii5akVbAWJxUzFsQX5Mw/zcz0iclN/UlkdvIHedXu7aUibCkWYEuJEJs9LBUihOi5/oS4vUSEHcSPOQIkirVoozPDSJ2v6eiGpccNha4Z55gcHAnfB//l92HrO3O1wa/NmTNlYLdAV+/Hbxl8q1KjW14kE7/IEPCWXqypWJRSxnzmfAl3fVH9nQA2H+vyuQgibsjnIbiAj82FHtZhIzGosB7+9BlCVLY50eLogcLugMDUBjV950ukiMstxN49H2PzqgcR+t785s2vz777ehYp0iw5UivdEybUFu8U6HSbBfrWgHq9fWWZSvV2saz94yolQsqkCOYIEcCuw1omF37MWvjlVcOPUY11jBqsZ9UgiFmDeKGKGq4f5u4+6J09UFMTdvT0glFWjtPZbOza6oc97/8cn/ktMPu//OOvv1VvLKx5ZH+damWk3rUlXG4+71l2++u02FzdiE01KgRXK7GxQo4NJeKpqgPZvCkDq3MqEETXMrsTJopeYaW5b21HvdEOjcWOlDwmYsnAtuC3cCRwMQ4GLnb8cv7MxV7Zb0bg+i1PWiy2fkNn94SQmqqaXjjO0Qm3h6siQ0psIlPrK5UIKJVhXaEQMXVK6GjOtVR1c6cLqjYHxU800LGcdgFn6H1xR+AKxO16Hnv9fzX8qM/0ZSQz467at+CJxxfeezLm3EdSkSSNmZdfa261jfeMXIeGXkQKm22Iob3hU556aiUoqHpb78CUqMLaAT4dwVJzG8RKBU4kpSKRUYh3/vSCLeDtJU1vLXus+L5Z037ilfl+eMDnsXs+3Xtw2ep33/NPTjrPVKtVve2djtutnV00526YqPM9267M0gElGZDTp6XTiZKaWpzNZtBJyMCDPg9vp6EWzvWZPffuqP8G1q1Ze++8efOXhh+N2M9isapqarm2Zr1xsoe2X3v/EBpp2nS2dmRTA+6J+Nz9zHPP7afH7r/79H8BTy1dujA69tSbm0I2haWmp0qMRtOYQts0+Vf/tYxFS574jfdvPwzWBQb4vPi7F3/7+KJFr/rMm3uv9/b/IqZN+ztgrJ1YBZY0CQAAAABJRU5ErkJggg==",
                Json = JsonUtil.ObjectToJson(actionLists),
                Title = GetTitle("Notepad"),
                Page = page,
                Index = index
            }, false);
            index++;


            actionLists = new List<Common.Models.DataStructures.ActionList>();
            actionLists.Add(GetRunScript("taskmgr", false));
            db.Insert(new Common.Models.DBs.ActionInfo()
            {
                Id = Guid.NewGuid().ToString(),
                ProcessName = appName,
                Category = Common.Enums.ActionCategory.闭环动作,
                Icon = "iVBORw0KGgoAAAANSUhEUgAAACAAAAAgCAYAAABzenr0AAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8YQUAAAAJcEhZcwAADsMAAA7DAcdvqGQAAAkmSURBVFhH7ZdrbJPnFcfDRKd2pZs02hVNohtfNk1s+7BJlbpO2qZqQ1WZBGzVJjZAoGpQtmlcCrS0qLQhpYTGiWPikAtJnMS5Onaci6+x41t8txM7vsTO3YGEJECIEztxnPDfeV4bRqVVard96Icd6eh98/p9n//vOec8z3mS83/70ltlWfmWHq2m0+mwpOx2w22TSRc2GrQtPVr1FbVa+Ue1Rv1Tp8P+9ezr/3sz6rR/7dXr0NmpgEbTA53eCIPRBJPJBKPRDJs14319hnWLqTdpMuhu9ep7wlqtVtrV3ZmvUasOKxXK39gdtu0Ou/Ub5M847ObNLof1q/5+11eyMp9tTqvpXafTCbc/CKPVAb3RAoPZCr3BCJVGg26FCu3t7dDr9TDQs95eMwdmNlu4q8lkhsVieWDts8BsMqybjfols8nsCQR8e7MSn21CoXBLn6lHwQaLTd9GIrWGeDKFxeQq5u4vIjYzh5HYLfQHI7C5B6A32aDU6tGt0qJbmYFjLpd3QKlUEZwBTqcb8/PzcFgtqKi88XJWKmMNDfVP1NRUP8/nFx0pLy9TdXV1LkVCbujpw7m7d7G+8QDpjQ2sra8jtZbGCudrSK6msLSygnhiBQvLCdxdXMb0/B0Mj8cwGBmG1dUPjd6EDoUWYnED7txdQI9GjvyrBXs44bKysqc6uuR7m5saVEqlAkNDQ1gnEWbTUxEO4C7NeOPBA/INbBDEOvnN+wnuvfWNdaTT61hLpwlsDSupFJIEtJRMIr68jPvxJSzE43B5/ZC1d2B2dg5SSQMKi4p+yAEUXOVVnXvrPCSSNqSSCU54cnIS4XAYI5F+Kjoz7i8tf0qciV7WRpBKr3EQ7HnGCYhBkacJaI2AUgyIYGwOFzo6OhGLTaDmRgWKigU7OICTx9+6+aPv7cLRQ+epog0UgTAVkRm+gQFECcBitSFBM3pcnM32tes2RGfjdP84BLs+hEhzzkBW6PseXS+6uxUYjQZRKhQkS4TCbRzA2Q+ODb30bg7efPsIBixDGB4JU7E44fV4EBnqh83u5HLOUsDE2eA90Tm82eKHMjTDzZIJfVo8A8DE0wSYSCTQ2a1CT48Ow+F+FBbyJ0pLS5/mAHJ5Z0fz4s+BZ30NlqZxBMI+Wtd9cNhtCA56YbL0UahpcEoBGzhNA19URtDmn0WpeYwAUlmIrGhW2Dt171EK4lQDLa0yWK1WRAJ2XC0oUnPizPI/KJxsapGhpIIPbZcO3gEPeilc1j4jLLTh9FINpGjAe4lVLgKs0HZdoyUXuYuz8gAnwCDYTB/m3X/rHg7Xe+m3VQp/EvcWFtDQ2AIPRTXsM6KAx/8gK5+TU8zjT+q73MjPLYFSo4DL5YJWo4XXbYNMJqfNx4QL3UP4s8iNZCoN4/A8Dot9MI4vYnepjf6exerqSjYSKU70RJsfv+RbMLcQxzKthDu0jGvrGhEIBODzqFFQwD+alc/JKeIVT3o8PlRU3OA2DYOhl7beTgq/E/V1TTCYLLDdSqDaFsP5rhAuqqIoNE7ANZ1AjWsaf2n0USSCmFlY4kDcEwzQi39IBqEO3MTi4n1EJ6YgV2gQDAah17WxCBzIylMEigSTwcAYiYlpxu3o7upCQ0MDAdhQXl7NrQLbrSR8Mwn8osiCV/hW9E7E4SQoBuEhv6Qewa8FVjR7Yvhb6wBqHFNQhefxkSpEs7+Dvzc60dgqpaUdQoe8GXx+8atZeQLg8yeHQmNobGiCtF0KebscNTU1iI26UVwshMvthZUA+m4mYCfXjcdhZfcE8DiEPDiPcx0hKIK3EZyl3yYXcUDkwofdAYRvL6FO3EoAATQ31aKo6NqPs/IEUCiY9PujENc3QCaVQNIiQVVVFYYjTuzf/yeqXgkMnhAMwRjMYwuwTCU4gH8H4budQHgugUG6Moghumd/B2aWUFVdRwADNPaNaYFA8M2sfE4Or4A/4fb4IaolAIkUzc3NVA8VMNCa1dKere7ponUrxJkzF8jPQlAiRIdSh16nHwbfCGxjdygyy48g+ilVA+R+gggQRIjcPx3HDQIYCntQLCgNZaUzdjX/k5E+ixNiqlJpmwT19bUQCK6hXFiG6ioB9OYWjEYcWImPY2N9GiMjg1CpNCgtLUde3kd4//2L4PEKIe1QQmt2wugNwzU6SxBLjyB8t+K0CuoJwAVeYbE7K52xvLzLEa3GgHpRPdcP2qQsCi3o7+/nGhO/iD928MChKV4BD++dfzsuFpUteJ1aDAdNCA3qEQxY4XBYuZbLilcoLMWVK1cozwI0NMnQpTVBbXFDJKpFOGjDtWvXu7PSGSv4pGC2S6kFE5C2tcEf8LNDBAkX3dm3b5/m/Dvv2NskklT+xx9P79y5851t27Y9Tf1q8xuHj3z/zOnTVytLBRui8mK0ioXQKeoQDdkxNTXC9RS287GU8ng8Og/Q5mbVgS8QXM9KZ+zCexfsZRVVkFMIJycmuPzv2rUrfezYMdSLxatXCwqi21944fRvd+9+dPZ74bs7Xj1x6pSe3r1XVl6JM+fO4fSJ0zhz6gw+upRLBV0HrVIOr1NHYXcQUBSjo6Pw+3w4ePDgxewwGfv5yy99+w+vv26/fPkK9uzZW7Vp06af0eMXt27devLZZ59941evvPJM5s2MUXjrAoOD3I7ZrVBwR7I2mQxlZeXIJfHjx49j377f4ejRo1RLJdy+IhLVj9XXioct1GUPHDq0PzvUE9nr5zdqUpNer5cLJ3OHw4EBatsBv5+rGRZydj6sra2lAs3DpUuXuIiWlJQs0OfPb9myZdtTTz75HN1vJd/CxvxCptPpqNiUnAgTY6LRaBTDw8Pcvc1m41o5+02tVnP7Ccs/A92xY8dJGoIdQn5C/h3yf+0Fn9eoR8wMUviZkN1u55rL+Pg4d4LyZ6PAgBgoO9QoKEWstbM00ee/J2fpZbvg8+RfI/9ixg4RMplsJhKJgPnIyAgmqHAZBEsFA5ibm+PaLksVe0bbumT79u0v0udPkf+A/Fvkm8n/cyOQDoPBkGTdjVV3LBbjZh4KhTgoFp3q6uoxQbFAlv3kobF/RjZlbv9LK+QVfiiqEYlFIpG5tbXVJW2TOisrK51UfObc3NxG2l9ys69+WS0n558iLJlLBIy6iAAAAABJRU5ErkJggg==",
                Json = JsonUtil.ObjectToJson(actionLists),
                Title = GetTitle("Task Manager"),
                Page = page,
                Index = index
            }, false);
            index++;

            // 显示桌面
            vaObj.Clear();
            // vaObj was cleared just above, so only the LWin＋D entry is serialized here. Clearing
            // does not affect the earlier record, whose Value was already captured as a string.
            vaObj.Add(new Common.Models.DataStructures.SimulateKeysInfo
            {
                Type = SimulateKeysType.Text,
                Value = $"LWin＋D"
            });
            // Same Keyboard step layout as the first record; only the serialized key text differs.
            actionLists = new List<Common.Models.DataStructures.ActionList>();
            actionLists.Add(new Common.Models.DataStructures.ActionList()
            {
                ActionType = Common.Enums.ActionType.Keyboard,
                InputVariables = new List<VariableInfo>(){
                    new VariableInfo()
                    {
                        Type = Common.Enums.LanguageKey.文本,
                        ValueType =  Common.Enums.VariableValueType.ConstValue,
                        Value = JsonUtil.ObjectToJson(vaObj),
                    }
                }
            });
            // This icon is not an inline literal. The bytes of
            // Resources/Images/displayDesktop.png, found by appending that path to the application
            // base directory, are converted with Convert.ToBase64String.
            db.Insert(new Common.Models.DBs.ActionInfo()
            {
                Id = Guid.NewGuid().ToString(),
                ProcessName = appName,
                Category = Common.Enums.ActionCategory.闭环动作,
                Icon = Convert.ToBase64String(ImageUtil.ReadImageFile(AppDomain.CurrentDomain.BaseDirectory + "Resources/Images/displayDesktop.png")),
                Json = JsonUtil.ObjectToJson(actionLists),
                Title = GetTitle("Display Desktop"),
                Page = page,
                Index = index
            }, false);
            // Fifth slot used: index is now the starting index plus 5.
            index++;

            // Refills the shared key list for the next shortcut.
            vaObj.Clear();
            // LMenu plus F4, again joined with the full-width "＋".
            vaObj.Add(new Common.Models.DataStructures.SimulateKeysInfo
            {
                Type = SimulateKeysType.Text,
                Value = $"LMenu＋F4"
            });
            // New step list for the close-window record, built the same way as the two shortcuts
            // above.
            actionLists = new List<Common.Models.DataStructures.ActionList>();
            actionLists.Add(new Common.Models.DataStructures.ActionList()
            {
                ActionType = Common.Enums.ActionType.Keyboard,
                InputVariables = new List<VariableInfo>(){
                    new VariableInfo()
                    {
                        Type = Common.Enums.LanguageKey.文本,
                        ValueType =  Common.Enums.VariableValueType.ConstValue,
                        Value = JsonUtil.ObjectToJson(vaObj),
                    }
                }
            });
            // Same file-based icon handling as the desktop record, this time reading
            // closeWindow.png from Resources/Images.
            db.Insert(new Common.Models.DBs.ActionInfo()
            {
                Id = Guid.NewGuid().ToString(),
                ProcessName = appName,
                Category = Common.Enums.ActionCategory.闭环动作,
                Icon = Convert.ToBase64String(ImageUtil.ReadImageFile(AppDomain.CurrentDomain.BaseDirectory + "Resources/Images/closeWindow.png")),
                Json = JsonUtil.ObjectToJson(actionLists),
                Title = GetTitle("Close Window"),
                Page = page,
                Index = index
            }, false);
            // After the six fixed records, index equals the starting index plus 6, and page is
            // unchanged.
            index++;



            // Adds 30 placeholder records after the fixed actions.
            for (int i = 0; i < 30; i++)
            {
                // Only Id, ProcessName, Page and Index are set. Title, Icon, Json and Category
                // keep their defaults, so each placeholder claims a grid position without carrying
                // an action.
                db.Insert(new Common.Models.DBs.ActionInfo()
                {
                    Id = Guid.NewGuid().ToString(),
                    ProcessName = appName,
                    Page = page,
                    Index = index
                }, false);

                // Each placeholder takes one slot before the page-boundary check below.
                index++;

                // A page holds indices 0–11. Equals compares the two boxed ints by value, so this
                // is the same test as index == 12. Because the test is for exact equality, the
                // page advances only when index steps onto 12 inside this loop, which requires
                // index to be at most 11 when the loop starts.
                if (Equals(12, index))
                {
                    // Restarts numbering at the first slot of the next page.
                    index = 0;
                    // Example: if the loop starts at index 6 on page 0, the sixth placeholder
                    // brings index to 12, so the counters become page 1, index 0. Each further run
                    // of 12 placeholders moves to the next page.
                    page++;
                }
            }

        }

        #endregion
    }
}
