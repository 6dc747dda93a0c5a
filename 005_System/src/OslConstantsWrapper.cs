/*
 * Exposes a fixed upper limit of one million for channel numbers.
 */
using Constant = System.Double;

public class OslConstantsWrapper {
    public static uint MaxChannelNr() {  return 1000000u;  }
}
