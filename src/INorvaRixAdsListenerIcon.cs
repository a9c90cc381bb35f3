/// <summary>
/// Same three callbacks as INorvaRixAdsListener, kept as a separate type.
/// </summary>
public interface INorvaRixAdsListenerIcon
{
    void onLoad();

    void onFail();

    void onClose();
}
