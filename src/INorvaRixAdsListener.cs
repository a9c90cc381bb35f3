/// <summary>
/// Callback contract with three notifications: loaded, failed and closed.
/// </summary>
public interface INorvaRixAdsListener
{
    void onLoad();
    void onFail();
    void onClose();
}
