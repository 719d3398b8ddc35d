using EfficiencyTool.Common.Enums;

namespace EfficiencyTool.Common.GA
{
    /// <summary>
    /// Every event carries the dimension string from GetDimension.
    /// </summary>
    public interface IGAReport
    {
        void AsynSend(string category, string action, string label = "");

        void SyncSend(string category, string action, string label = "");

        string GetDimension();

        void SetAppVersion(string version);

        void SetBuyStatus(BuyStatus buyStatus);
    }
}
