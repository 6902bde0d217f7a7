namespace BrareTra.RALNOTEC.Models
{
    public enum PAAggregationType
    {
        //not used
        None = 0,
        /// <summary>
        /// The aggregate functions apply over the field's PAUnitTotal.
        /// </summary>
        Min,
        //minimum in the class PAUnitTotal of the customfield
        Max,
        //maximum in the class PAUnitTotal of the customfield
        Sum,
        //sum of the values in the class PAUnitTotal of the customfield
        Average,
        //average of the values in the class PAUnitTotal of the customfield
        Count
        //particular value count
    }
}
