// Stand-in for VoxelBusters Native Plugins (NPBinding): the entry point to the native services.
using VoxelBusters.NativePlugins;

public static class NPBinding
{
    public static CloudServices CloudServices { get; } = new CloudServices();
    public static GameServices GameServices { get; } = new GameServices();
    public static Sharing Sharing { get; } = new Sharing();
    public static UI UI { get; } = new UI();
    public static NotificationService NotificationService { get; } = new NotificationService();
    public static Utility Utility { get; } = new Utility();
}
