using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace BrareTra.Web.Infrastructure
{
	public class IgnoreValidationProvider : DataAnnotationsModelValidatorProvider
	{

		/// <summary>
		/// Returning no validators for a property skips all its server and client checks.
		/// </summary>
		protected override IEnumerable<ModelValidator> GetValidators(ModelMetadata metadata, ControllerContext context, IEnumerable<Attribute> attributes)
		{
			// Find any attributes that are of type IgnoreErrorsIfNotAttribute
			var foundAttributes = from attribute in (metadata.ContainerType == null ? new Attribute[0] : Attribute.GetCustomAttributes(metadata.ContainerType, typeof(IgnoreErrorsIfNotAttribute)))
								  where attribute as IgnoreErrorsIfNotAttribute != null
								  select attribute as IgnoreErrorsIfNotAttribute;

			// If a IgnoreErrorsIfNotAttribute was found on the models metadata attribute action
			if (metadata.ContainerType != null && foundAttributes.Any())
			{
				// For each of found attribute
				foreach (var attribute in foundAttributes)
				{
					// Is there a propertyToCheck in the "dependent" list that has the proper endswith value
					var hasPropertyToCheck = metadata.Properties.SingleOrDefault(p => p.PropertyName.EndsWith(attribute.PropertyToCheck));

					// If the propertyToCheck was found, but it's value is not what's expected
					if (null != hasPropertyToCheck && Convert.ToString(hasPropertyToCheck.Model) != Convert.ToString(attribute.CompareToValue))
					{
						// Return an empty list of ModelValidators
						yield break;
					}
				}
			}

			// Iterate and return the default validators. This code is now here to allow us to override the
			// behavior of the provider.
			foreach (var validator in base.GetValidators(metadata, context, attributes))
			{
				yield return validator;
			}
		}

	}
}
