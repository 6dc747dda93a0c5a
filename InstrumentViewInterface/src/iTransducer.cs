using System.Collections.Generic;
using System.Linq;

namespace InstrumentViewInterface
{
    /// <summary>
    /// Defines the transducer area of responsibility
    /// </summary>
    public interface iTransducer
    {
        /// <summary>
        /// Gets the max length of the name string 
        /// </summary>
        /// <returns></returns>
        uint MaxNameLength { get; }

        /// <summary>
        /// Gets the max length of the description string.
        /// </summary>
        /// <returns></returns>
        uint MaxDescriptionLength { get; }

        /// <summary>
        /// Gets the max value.
        /// </summary>
        /// <returns></returns>
        double MaxXValue { get; }

        /// <summary>
        /// Gets the min value.
        /// </summary>
        /// <returns></returns>
        double MinXValue { get; }

        /// <summary>
        /// Gets the max value.
        /// </summary>
        /// <returns></returns>
        double MaxYValue { get; }

        /// <summary>
        /// Gets the min value.
        /// </summary>
        /// <returns></returns>
        double MinYValue { get; }

        /// <summary>
        /// Gets the max number of factors.
        /// </summary>
        /// <returns></returns>
        uint MaxNrOfFactors { get; }

        /// <summary>
        /// Gets the min number of factors.
        /// </summary>
        /// <returns></returns>
        uint MinNrOfFactors { get; }

        /// <summary>
        /// Gets or sets the name of the transducer.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the description of the transducer.
        /// </summary>
        string Description { get; set; }
        
        /// <summary>
        /// A list of possible primary units.
        /// </summary>
        List<UnitsEnum> PrimaryUnitsList { get; }

        /// <summary>
        /// A list of possible secondary units.
        /// </summary>
        List<UnitsEnum> SecondairyUnitsList { get; }

        /// <summary>
        /// A list of possible transducer types
        /// </summary>
        List<TransducerTypeEnum> TransducerTypeList { get; }

        /// <summary>
        /// Verifies the max number of directions.
        /// </summary>
        /// <returns>Returns true if the verification was successful, else false.</returns>
        bool VerifyNrOfDirections();

        /// <summary>
        /// Verifies the max number of factors.
        /// </summary>
        /// <returns>Returns true if the verification was successful, else false.</returns>
        bool VerifyNrOfFactors();

        /// <summary>
        /// Verifies the ascending order of the factors.
        /// </summary>
        /// <returns>Returns true if the verification was successful, else false.</returns>
        bool VerifyAscendingOrder();

        /// <summary>
        /// Gets a bool indicating whether the transducer is an isotropic antenna
        /// </summary>
        bool IsIsotropicAntenna { get; }

        /// <summary>
        /// Gets or sets the number of directions
        /// </summary>
        int NrOfDirections { get; set; }

        /// <summary>
        /// Gets or sets the Unit
        /// </summary>
        UnitsEnum Unit { get; set; }

        /// <summary>
        /// Gets or sets the TransducerType
        /// </summary>
        TransducerTypeEnum TransducerType { get; set; }

        /// <summary>
        /// Sorts factors by direction.
        /// </summary>
        /// <param name="Direction">The direction number.</param>
        void Sort(int Direction);

        /// <summary>
        /// Gets the factors of a given direction.
        /// </summary>
        /// <param name="Direction">The direction number.</param>
        /// <returns>Returns the factors of the given direction or null if wrong.</returns>
        DoublePoint[] GetFactors(int Direction);

        /// <summary>
        /// Sets the factors.
        /// </summary>
        /// <param name="Direction">The direction number.</param>
        /// <param name="Factors">The factors.</param>
        void SetFactors(int Direction, DoublePoint[] Factors);

        /// <summary>
        /// Interpolate linear the given direction.
        /// </summary>
        /// <param name="Direction">The direction to interpolate.</param>
        /// <returns>Returns the interpolated factors.</returns>
        DoublePoint[] Interpolate(int Direction);

        /// <summary>
        /// Loads the transducer from the given file.
        /// </summary>
        /// <param name="FileName">The name of the file.</param>
        /// <returns>Returns true is the load was successful, else false.</returns>
        bool Load(string FileName);

        /// <summary>
        /// Saves the transducer to the given file.
        /// </summary>
        /// <param name="FileName">The name of the file.</param>
        /// <returns>Returns true is the save was successful, else false.</returns>
        bool Save(string FileName);
   }
}
