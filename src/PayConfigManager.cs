/*
 * Holds the PayConfig list; lookups return the first entry with a matching id, or null before
 * Initialize or for an unknown id.
 */
using System.Collections.Generic;

public static class PayConfigManager
{
    static List<PayConfigItem> payConfigs = new List<PayConfigItem>();

    public static void Initialize()
    {
        FileUtil.loadConfig("PayConfig", ref payConfigs);
    }

    public static PayConfigItem getPayConfig(int id)
    {
        return payConfigs.Find(config => config.id == id);
    }
}
