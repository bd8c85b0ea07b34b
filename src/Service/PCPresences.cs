namespace EigerPcClient.Service
{
    /// <summary>
    /// Sent as (int), so reordering members changes what the server receives.
    /// </summary>
    public enum PCPresences
    {
        Offline,     // 0 オフライン
        Online,      // 1 オンライン
        Busy,        // 2 ビジー
        BeRightBack, // 3 一時退席中
        Away,        // 4 離席中
        Error        // 5 エラー時のみ内部で使用 クラウドには送らない
    }
}
