namespace InstrumentViewInterface.Wizard
{
    /// <summary>
    /// Holds the BNC and bias-tee mode choices plus their defaults and level bounds. Every default
    /// and bound is a public static field that is not readonly, so an assignment anywhere changes
    /// it for the whole process.
    /// </summary>
    public class BiasTInterfaces
    {
        /// <summary>
        ///  option to choose modes for BNC1.
        /// </summary>
        public enum Bnc1Mode
        {
            ///<summary>external trigger</summary>
           BNC1MODE_EXT_TRIG = 0,

            ///<summary>external reference</summary>
           BNC1MODE_EXT_REF = 1,

            ///<summary>bias to emission</summary>
           BNC1MODE_BIAS_TG = 2,

            ///<summary>internal bias</summary>
           BNC1MODE_INTERNAL_BIAS = 3
        };

        /// <summary>
        /// option to choose modes for BNC2.
        /// </summary>
        public enum Bnc2Mode
        {
           BNC2MODE_IF3 = 0,
           /// <summary>
           /// Value 1 is not used here, so casting 1 to Bnc2Mode gives a value outside the named
           /// members. Check with Enum.IsDefined before trusting a raw number.
           /// </summary>
           BNC2MODE_BIAS_RF = 2,
           BNC2MODE_INTERNAL_BIAS = 3
        };

       public enum BiasTMode
       {
         /// <summary>BiasT OFF</summary>
         BIAS_T_MODE_OFF = 0,

         /// <summary>BiasT on Port 1 is used</summary>
         BIAS_T_MODE_PORT_1 = 1,

         /// <summary>BiasT on Port 2 is used</summary>
         BIAS_T_MODE_PORT_2 = 2
       };

       public static Bnc1Mode defaultBnc1Mode = Bnc1Mode.BNC1MODE_EXT_TRIG;

       public static Bnc2Mode defaultBnc2Mode = Bnc2Mode.BNC2MODE_IF3;

       public static BiasTMode defaultBiasTMode = BiasTMode.BIAS_T_MODE_OFF;

       /// <summary>
       /// The leading zero has no octal meaning in C#, so this is 12.0 and the maximum below is
       /// 32.0.
       /// </summary>
       public static double minBiasTLevel = 012.0;

       public static double maxBiasTLevel = 032.0;

       public static double defaultBiasTLevel = 012.0;
    }
}
