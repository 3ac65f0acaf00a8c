// Stand-in for the main application's FisTools library: only the members that the upgrader calls.
namespace FisTools
{
    public class ToolManager
    {
        public static ToolManager Instance { get; } = new ToolManager();

        public LoaderCenter LoaderCenter { get; } = new LoaderCenter();

        public UpgradeCenter UpgradeCenter { get; } = new UpgradeCenter();
    }
}
