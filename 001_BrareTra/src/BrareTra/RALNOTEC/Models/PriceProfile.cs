/*
 * Declares two models for pricing: a price profile, made of a price option, BW and color unit
 * costs, a job type and a list of size overrides; and the size override, made of BW and color page
 * costs, a paper size id, a PaperSize and its own PriceProfileId. The profile's list is typed to
 * hold override objects, and both classes expose Clone, which returns a value of the class's own
 * type. The profile also carries the Validate method that the IModelValidate interface requires.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BrareTra.RALNOTEC.Models
{
    public class PriceProfile : IModelValidate
    {
        private int _priceProfileId;
        private PAPriceOption _priceOption;
        private decimal _bwUnitCost;
        private decimal _colorUnitCost;
        private PAJobType _jobType;
        private List<PriceProfileSizeOverride> _sizeOverrides; 

        public PriceProfile()
        {  
        }
        public int PriceProfileId
        {
	        get => 0;
        	set { }
        }
        
        public PAPriceOption PriceOption
        {
	        get => default(PAPriceOption);
        	set { }
        }
        
        public decimal BWUnitCost
        {
	        get => default(decimal);
        	set { }
        }
        
        public decimal ColorUnitCost
        {
	        get => default(decimal);
        	set { }
        }
        
        public PAJobType JobType
        {
	        get => default(PAJobType);
        	set { }
        }
    
        public List<PriceProfileSizeOverride> SizeOverrides
        {
	        get => default(List<PriceProfileSizeOverride>);
        	set { }
        }

        /// <summary>
        /// Meets the IModelValidate contract the class declares, reporting through a ValidateResult
        /// rather than by throwing.
        /// </summary>
        public ValidateResult Validate()
        {
	        return default(ValidateResult);
        }

        public PriceProfile Clone()
        {
	        return default(PriceProfile);
        }
    }
    
    
    public class PriceProfileSizeOverride
    {
        private int _priceProfileId;
        private decimal _bwPageCost;
        private decimal _colorPageCost;
        private int _overridePaperSizeId;
        private PaperSize _computedOverrideSize;

        public PriceProfileSizeOverride()
        {
        }

        public int PriceProfileId
        {
	        get => 0;
        	set { }
        }
        
        public decimal BWPageCost
        {
	        get => default(decimal);
        	set { }
        }
        
        public decimal ColorPageCost
        {
	        get => default(decimal);
        	set { }
        }
        
        public int PaperSizeId
        {
	        get => 0;
        	set { }
        }
        
        public PaperSize OverriddenSize
        {
	        get => default(PaperSize);
        	set { }
        }

        public PriceProfileSizeOverride Clone()
        {
	        return default(PriceProfileSizeOverride);
        }
    }
}
