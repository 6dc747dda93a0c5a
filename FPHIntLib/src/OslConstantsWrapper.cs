/*
 * Exposes the fixed channel-number limit 1000000 through a static method.
 */
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;

public class OslConstantsWrapper
{
    public static uint MaxChannelNr()
    {
        return 1000000;
    }
}
