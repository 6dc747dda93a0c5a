/*
 * Wraps the unmanaged frequency settings held in pUnmanSaFrequencySettings. The table accessors
 * wrap the pointer from Module1.cxx or cxy in a new ChannelTableSettingWrapper on every call, and
 * that wrapper does not own the memory. The channel-number getters read through Module1.cuj.
 */
using Osl.SA;
using Sys.SA;

public partial class SaFrequencySettingsWrapper
{
    public unsafe SaFrequencySettingsWrapper(SaFrequencySettings* sasetup)
    {
        pUnmanSaFrequencySettings = sasetup;
    }
    unsafe public ChannelTableSettingWrapper ChannelTable(uint table)
    {
        ChannelTableSetting* tableSetting = Module1.cxx(pUnmanSaFrequencySettings, table);

        return new ChannelTableSettingWrapper(tableSetting);
    }

    public unsafe ChannelTableSettingWrapper SelectedChannelTable()
    {
        ChannelTableSetting* tableSetting = Module1.cxy(pUnmanSaFrequencySettings);

        return new ChannelTableSettingWrapper(tableSetting);
    }

    unsafe public uint ChannelNr(uint table, uint channel)
    {
        return Module1.cuj(Module1.cye(pUnmanSaFrequencySettings, table, 0));
    }

    unsafe public uint SelectedTableChannelNr(uint channel)
    {
        return Module1.cuj(Module1.cyf(pUnmanSaFrequencySettings, 0));
    }

    public unsafe Instr_SpecWrapper.ChannelTableIndex SelectedChannelTableIndex()
    {
        // The int at element offset 11 is cast directly: 0 gives Uplink, 1 gives Downlink, and any
        // other number gives an undefined ChannelTableIndex.
        int i_ChannelTableIndex = *((int*)Module1.cxz(pUnmanSaFrequencySettings) + 11);
        return (Instr_SpecWrapper.ChannelTableIndex)i_ChannelTableIndex;
    }

    unsafe SaFrequencySettings* pUnmanSaFrequencySettings;
}
