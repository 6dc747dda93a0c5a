/*
 * Turns a stored integer VISA status code into its symbolic name for display or logging. The
 * constructor captures the code once, and ToString compares it first against the success constant
 * from the VI_ERRORS enum and then against a chain of literal values, returning the name of the
 * first match. Positive literals map to VI_SUCCESS_ and VI_WARN_ names, and negative ones to
 * VI_ERROR_ names. A code that matches nothing yields "UNKNOWN ERROR". The class holds no other
 * state, so an instance always produces the same text.
 */
namespace VelreFen
{
    /// <summary>
    /// Each instance wraps one status code, and the code cannot be changed after construction, so a
    /// new instance is needed for each code to be named.
    /// </summary>
    public class VisaErrorCode
    {
        #region members
        /// <summary>
        /// Written only by the constructor and read only by ToString, so it is effectively
        /// immutable even though it is not declared readonly.
        /// </summary>
        int m_iErrorCode;
        #endregion

        #region constructors
        /// <summary>
        /// Accepts any int without validation. An unrecognised value is not rejected here; ToString
        /// later reports it as "UNKNOWN ERROR".
        /// </summary>
        public VisaErrorCode(int iErrorCode)
        {
            m_iErrorCode = iErrorCode;
        }
        #endregion

        /// <summary>
        /// Works as a first-match lookup: each if returns immediately, so evaluation stops at the
        /// first equal value. The literals are all distinct, so their relative order does not
        /// change the result, and a new code can be added as another if anywhere before the final
        /// return. Example: new VisaErrorCode(-1073807339).ToString() passes every earlier check
        /// without a match and returns "VI_ERROR_TMO".
        /// </summary>
        public override string ToString()
        {
            // The success value comes from the VI_ERRORS enum rather than a literal. Because it is
            // tested first, it takes precedence over any literal below that might share its value.
            if (m_iErrorCode == (int) VI_ERRORS.VI_SUCCESS)
            {
                return "VI_SUCCESS";
            }

            // Positive success codes start here in ascending order. The values 1073676290 through
            // 1073676294 are consecutive, so for example 1073676293 lands on the fourth of these
            // checks and returns "VI_SUCCESS_TERM_CHAR".
            if (1073676290 == m_iErrorCode)
            {
                return "VI_SUCCESS_EVENT_EN";
            }

            if (1073676291 == m_iErrorCode)
            {
                return "VI_SUCCESS_EVENT_DIS";
            }

            if (1073676292 == m_iErrorCode)
            {
                return "VI_SUCCESS_QUEUE_EMPTY";
            }

            if (1073676293 == m_iErrorCode)
            {
                return "VI_SUCCESS_TERM_CHAR";
            }

            if (1073676294 == m_iErrorCode)
            {
                return "VI_SUCCESS_MAX_CNT";
            }

            if (1073676413 == m_iErrorCode)
            {
                return "VI_SUCCESS_DEV_NPRESENT";
            }

            if (1073676414 == m_iErrorCode)
            {
                return "VI_SUCCESS_TRIG_MAPPED";
            }

            // The success block skips some values, such as 1073676415 between the TRIG_MAPPED and
            // QUEUE_NEMPTY values, and any skipped value falls through to the final return.
            if (1073676416 == m_iErrorCode)
            {
                return "VI_SUCCESS_QUEUE_NEMPTY";
            }

            if (1073676440 == m_iErrorCode)
            {
                return "VI_SUCCESS_NCHAIN";
            }

            if (1073676441 == m_iErrorCode)
            {
                return "VI_SUCCESS_NESTED_SHARED";
            }

            if (1073676442 == m_iErrorCode)
            {
                return "VI_SUCCESS_NESTED_EXCLUSIVE";
            }

            // This is the last success entry. The chain is grouped by name prefix rather than
            // sorted by value, so the warning values that follow interleave numerically with the
            // success values above.
            if (1073676443 == m_iErrorCode)
            {
                return "VI_SUCCESS_SYNC";
            }

            // 1073676300 lies numerically between VI_SUCCESS_MAX_CNT and VI_SUCCESS_DEV_NPRESENT.
            // Anyone searching for a positive code by value must therefore scan both positive
            // groups rather than rely on a single sorted order.
            if (1073676300 == m_iErrorCode)
            {
                return "VI_WARN_QUEUE_OVERFLOW";
            }

            if (1073676407 == m_iErrorCode)
            {
                return "VI_WARN_CONFIG_NLOADED";
            }

            if (1073676418 == m_iErrorCode)
            {
                return "VI_WARN_NULL_OBJECT";
            }

            if (1073676420 == m_iErrorCode)
            {
                return "VI_WARN_NSUP_ATTR_STATE";
            }

            if (1073676421 == m_iErrorCode)
            {
                return "VI_WARN_UNKNOWN_STATUS";
            }

            if (1073676424 == m_iErrorCode)
            {
                return "VI_WARN_NSUP_BUF";
            }

            // This is the final positive entry. A code above zero that gets past this check
            // matches no later literal and ends as "UNKNOWN ERROR".
            if (1073676457 == m_iErrorCode)
            {
                return "VI_WARN_EXT_FUNC_NIMPL";
            }

            // Negative error codes begin here and run in ascending order to the end of the chain,
            // from -1073807360 up to -1073807194. Placing a new error code by value keeps that
            // order readable.
            if (-1073807360 == m_iErrorCode)
            {
                return "VI_ERROR_SYSTEM_ERROR";
            }

            if (-1073807346 == m_iErrorCode)
            {
                return "VI_ERROR_INV_OBJECT";
            }

            if (-1073807345 == m_iErrorCode)
            {
                return "VI_ERROR_RSRC_LOCKED";
            }

            if (-1073807344 == m_iErrorCode)
            {
                return "VI_ERROR_INV_EXPR";
            }

            if (-1073807343 == m_iErrorCode)
            {
                return "VI_ERROR_RSRC_NFOUND";
            }

            if (-1073807342 == m_iErrorCode)
            {
                return "VI_ERROR_INV_RSRC_NAME";
            }

            if (-1073807341 == m_iErrorCode)
            {
                return "VI_ERROR_INV_ACC_MODE";
            }

            // Values missing between neighbours are not mapped. For example, -1073807340, which
            // lies between VI_ERROR_INV_ACC_MODE and this check, matches nothing and returns
            // "UNKNOWN ERROR".
            if (-1073807339 == m_iErrorCode)
            {
                return "VI_ERROR_TMO";
            }

            if (-1073807338 == m_iErrorCode)
            {
                return "VI_ERROR_CLOSING_FAILED";
            }

            if (-1073807333 == m_iErrorCode)
            {
                return "VI_ERROR_INV_DEGREE";
            }

            if (-1073807332 == m_iErrorCode)
            {
                return "VI_ERROR_INV_JOB_ID";
            }

            if (-1073807331 == m_iErrorCode)
            {
                return "VI_ERROR_NSUP_ATTR";
            }

            if (-1073807330 == m_iErrorCode)
            {
                return "VI_ERROR_NSUP_ATTR_STATE";
            }

            if (-1073807329 == m_iErrorCode)
            {
                return "VI_ERROR_ATTR_READONLY";
            }

            if (-1073807328 == m_iErrorCode)
            {
                return "VI_ERROR_INV_LOCK_TYPE";
            }

            if (-1073807327 == m_iErrorCode)
            {
                return "VI_ERROR_INV_ACCESS_KEY";
            }

            if (-1073807322 == m_iErrorCode)
            {
                return "VI_ERROR_INV_EVENT";
            }

            if (-1073807321 == m_iErrorCode)
            {
                return "VI_ERROR_INV_MECH";
            }

            if (-1073807320 == m_iErrorCode)
            {
                return "VI_ERROR_HNDLR_NINSTALLED";
            }

            if (-1073807319 == m_iErrorCode)
            {
                return "VI_ERROR_INV_HNDLR_REF";
            }

            if (-1073807318 == m_iErrorCode)
            {
                return "VI_ERROR_INV_CONTEXT";
            }

            if (-1073807313 == m_iErrorCode)
            {
                return "VI_ERROR_NENABLED";
            }

            if (-1073807312 == m_iErrorCode)
            {
                return "VI_ERROR_ABORT";
            }

            // The four protocol-violation names that start here sit on consecutive values from
            // -1073807308 to -1073807305. An off-by-one in any of these literals would therefore
            // silently swap two names rather than produce "UNKNOWN ERROR".
            if (-1073807308 == m_iErrorCode)
            {
                return "VI_ERROR_RAW_WR_PROT_VIOL";
            }

            if (-1073807307 == m_iErrorCode)
            {
                return "VI_ERROR_RAW_RD_PROT_VIOL";
            }

            if (-1073807306 == m_iErrorCode)
            {
                return "VI_ERROR_OUTP_PROT_VIOL";
            }

            if (-1073807305 == m_iErrorCode)
            {
                return "VI_ERROR_INP_PROT_VIOL";
            }

            if (-1073807304 == m_iErrorCode)
            {
                return "VI_ERROR_BERR";
            }

            if (-1073807303 == m_iErrorCode)
            {
                return "VI_ERROR_IN_PROGRESS";
            }

            if (-1073807302 == m_iErrorCode)
            {
                return "VI_ERROR_INV_SETUP";
            }

            if (-1073807301 == m_iErrorCode)
            {
                return "VI_ERROR_QUEUE_ERROR";
            }

            if (-1073807300 == m_iErrorCode)
            {
                return "VI_ERROR_ALLOC";
            }

            if (-1073807299 == m_iErrorCode)
            {
                return "VI_ERROR_INV_MASK";
            }

            if (-1073807298 == m_iErrorCode)
            {
                return "VI_ERROR_IO";
            }

            if (-1073807297 == m_iErrorCode)
            {
                return "VI_ERROR_INV_FMT";
            }

            if (-1073807295 == m_iErrorCode)
            {
                return "VI_ERROR_NSUP_FMT";
            }

            if (-1073807294 == m_iErrorCode)
            {
                return "VI_ERROR_LINE_IN_USE";
            }

            if (-1073807290 == m_iErrorCode)
            {
                return "VI_ERROR_NSUP_MODE";
            }

            if (-1073807286 == m_iErrorCode)
            {
                return "VI_ERROR_SRQ_NOCCURRED";
            }

            if (-1073807282 == m_iErrorCode)
            {
                return "VI_ERROR_INV_SPACE";
            }

            if (-1073807279 == m_iErrorCode)
            {
                return "VI_ERROR_INV_OFFSET";
            }

            if (-1073807278 == m_iErrorCode)
            {
                return "VI_ERROR_INV_WIDTH";
            }

            if (-1073807276 == m_iErrorCode)
            {
                return "VI_ERROR_NSUP_OFFSET";
            }

            if (-1073807275 == m_iErrorCode)
            {
                return "VI_ERROR_NSUP_VAR_WIDTH";
            }

            if (-1073807273 == m_iErrorCode)
            {
                return "VI_ERROR_WINDOW_NMAPPED";
            }

            if (-1073807271 == m_iErrorCode)
            {
                return "VI_ERROR_RESP_PENDING";
            }

            if (-1073807265 == m_iErrorCode)
            {
                return "VI_ERROR_NLISTENERS";
            }

            if (-1073807264 == m_iErrorCode)
            {
                return "VI_ERROR_NCIC";
            }

            if (-1073807263 == m_iErrorCode)
            {
                return "VI_ERROR_NSYS_CNTLR";
            }

            if (-1073807257 == m_iErrorCode)
            {
                return "VI_ERROR_NSUP_OPER";
            }

            if (-1073807256 == m_iErrorCode)
            {
                return "VI_ERROR_INTR_PENDING";
            }

            // The three serial-line names starting here use -1073807254 to -1073807252. The value
            // -1073807255, between VI_ERROR_INTR_PENDING and this check, is skipped and not
            // mapped.
            if (-1073807254 == m_iErrorCode)
            {
                return "VI_ERROR_ASRL_PARITY";
            }

            if (-1073807253 == m_iErrorCode)
            {
                return "VI_ERROR_ASRL_FRAMING";
            }

            if (-1073807252 == m_iErrorCode)
            {
                return "VI_ERROR_ASRL_OVERRUN";
            }

            if (-1073807250 == m_iErrorCode)
            {
                return "VI_ERROR_TRIG_NMAPPED";
            }

            if (-1073807248 == m_iErrorCode)
            {
                return "VI_ERROR_NSUP_ALIGN_OFFSET";
            }

            if (-1073807247 == m_iErrorCode)
            {
                return "VI_ERROR_USER_BUF";
            }

            if (-1073807246 == m_iErrorCode)
            {
                return "VI_ERROR_RSRC_BUSY";
            }

            if (-1073807242 == m_iErrorCode)
            {
                return "VI_ERROR_NSUP_WIDTH";
            }

            if (-1073807240 == m_iErrorCode)
            {
                return "VI_ERROR_INV_PARAMETER";
            }

            if (-1073807239 == m_iErrorCode)
            {
                return "VI_ERROR_INV_PROT";
            }

            if (-1073807237 == m_iErrorCode)
            {
                return "VI_ERROR_INV_SIZE";
            }

            if (-1073807232 == m_iErrorCode)
            {
                return "VI_ERROR_WINDOW_MAPPED";
            }

            if (-1073807231 == m_iErrorCode)
            {
                return "VI_ERROR_NIMPL_OPER";
            }

            if (-1073807229 == m_iErrorCode)
            {
                return "VI_ERROR_INV_LENGTH";
            }

            if (-1073807215 == m_iErrorCode)
            {
                return "VI_ERROR_INV_MODE";
            }

            if (-1073807204 == m_iErrorCode)
            {
                return "VI_ERROR_SESN_NLOCKED";
            }

            if (-1073807203 == m_iErrorCode)
            {
                return "VI_ERROR_MEM_NSHARED";
            }

            // Entries from here to the end use consecutive values from -1073807202 through
            // -1073807194 with no gaps, so every value in that range yields one of these names.
            if (-1073807202 == m_iErrorCode)
            {
                return "VI_ERROR_LIBRARY_NFOUND";
            }

            if (-1073807201 == m_iErrorCode)
            {
                return "VI_ERROR_NSUP_INTR";
            }

            if (-1073807200 == m_iErrorCode)
            {
                return "VI_ERROR_INV_LINE";
            }

            if (-1073807199 == m_iErrorCode)
            {
                return "VI_ERROR_FILE_ACCESS";
            }

            if (-1073807198 == m_iErrorCode)
            {
                return "VI_ERROR_FILE_IO";
            }

            if (-1073807197 == m_iErrorCode)
            {
                return "VI_ERROR_NSUP_LINE";
            }

            if (-1073807196 == m_iErrorCode)
            {
                return "VI_ERROR_NSUP_MECH";
            }

            if (-1073807195 == m_iErrorCode)
            {
                return "VI_ERROR_INTF_NUM_NCONFIG";
            }

            // This is the highest negative value in the chain. A negative code above -1073807194
            // or below -1073807360 matches none of the literal checks.
            if (-1073807194 == m_iErrorCode)
            {
                return "VI_ERROR_CONN_LOST";
            }

            // Fallback for every code not matched above, including gaps inside the listed ranges.
            // The returned string does not include the code itself, so it alone cannot tell which
            // unknown value produced it.
            return "UNKNOWN ERROR";
        } 
    }
}
