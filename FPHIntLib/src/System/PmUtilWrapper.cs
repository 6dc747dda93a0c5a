/*
 * Declares an empty unsafe class in the System namespace with only a parameterless constructor.
 */
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;


namespace System
{
    unsafe public class PmUtilWrapper
    {
        public PmUtilWrapper()
        {
        } // PmUtilWrapper
   } // PmUtilWrapper    
} // System
