using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace BrareTra.Web.Infrastructure
{
	/// <summary>
	/// Applied to the later property of a pair, and it names the property it must exceed; more than
	/// one may be placed on a property.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
	public class GreaterThanAttribute : ValidationAttribute, IClientValidatable
	{
		/// <summary>
		/// Nullable numeric and date types; a property of one of these, or of a generic type whose
		/// first type argument is listed, gets the "greaterthandate" client rule.
		/// </summary>
		private readonly Type[] typesWithLocalSupport = new[]
		{ typeof(decimal?), typeof(float?), typeof(double?), typeof(DateTime?), typeof(short?),
			typeof(ushort?), typeof(int?), typeof(uint?), typeof(long?), typeof(ulong?)  };

		// This is a positional argument
		private string otherProperty;
		private bool allowEquality;

		public GreaterThanAttribute(string otherProperty)
		{
			this.otherProperty = otherProperty;
		}

		public string OtherProperty
		{
			get { return otherProperty; }
			set { otherProperty = value; }
		}

		public bool AllowEquality
		{
			get { return allowEquality; }
			set { allowEquality = value; }
		}

		protected override ValidationResult IsValid(object firstValue, ValidationContext validationContext)
		{
			// A null value, a value that is not IComparable, or a null other value always counts
			// as valid.
			if (firstValue != null)
			{
				var firstComparable = firstValue as IComparable;
				var secondComparable = GetSecondComparable(validationContext);

				if (firstComparable != null && secondComparable != null)
				{
					// CompareTo must return at least 1 to pass when equality is not allowed, and
					// at least 0 when it is; e.g. 5 against 5 fails unless AllowEquality is set.
					var compareToCheck = allowEquality ? 0 : 1;
					if (firstComparable.CompareTo(secondComparable) < compareToCheck)
					{
						return new ValidationResult(
							string.Format(ErrorMessageString, validationContext.DisplayName,
							secondComparable));
					}
				}
			}
			return ValidationResult.Success;
		}

		public IEnumerable<ModelClientValidationRule> GetClientValidationRules(
			  ModelMetadata metadata, ControllerContext context)
		{
			var viewContext = context as ViewContext;
			if (null != viewContext)
			{
				var clientRule = new ModelClientValidationRule
				{
					ErrorMessage = string.Format(ErrorMessageString, metadata.DisplayName, GetModelValue(metadata, viewContext)),
					ValidationParameters =
					{
						{"otherproperty", OtherProperty},
						{"allowequality", allowEquality.ToString().ToLowerInvariant()}
					}
				};

				// Only the rule name differs here; the parameters are the same for both script
				// adapters.
				clientRule.ValidationType =
					typesWithLocalSupport.Contains(metadata.ModelType) ? "greaterthandate" :
					metadata.ModelType.IsGenericType && typesWithLocalSupport.Contains(metadata.ModelType.GetGenericArguments()[0]) ? "greaterthandate" :
					"greaterthan";

				yield return clientRule;
			}
		}

		protected IComparable GetSecondComparable(ValidationContext validationContext)
		{
			// GetProperty returns null for an unknown name, so a misspelt OtherProperty fails at
			// GetValue rather than as a validation error.
			var otherPropertyInfo = validationContext.ObjectType.GetProperty(otherProperty);
			var lastValue = otherPropertyInfo.GetValue(validationContext.ObjectInstance, null);
			return lastValue as IComparable;
		}

		private string GetModelValue(ModelMetadata metadata, ViewContext viewContext)
		{
			try
			{
				// This is really just used to get the attempted value if the value fails validation
				// in IE. This is needed because IE does not provide the typed value in it's form posts
				// so the localized comparison script cannot compare the form value to the value of the
				// otherproperty form element
				if (viewContext != null)
				{
					// The returned full field name becomes the second argument in the client error
					// message.
					return viewContext.ViewData.TemplateInfo
						.GetFullHtmlFieldName(OtherProperty);
				}
			}
			catch (ArgumentException ex)
			{
				// This can happen if another adapter has registered one of these annotations and has itself registered
				// scripts and validation on the client and on the server.
			}

			// Reached only when viewContext is null or the name lookup throws; SingleOrDefault
			// throws if the other property carries more than one IgnoreErrorsIfNotAttribute.
			var attributeInstance = metadata.ContainerType.GetProperty(otherProperty)
				.GetCustomAttributes(true)
				.SingleOrDefault(attr => attr is IgnoreErrorsIfNotAttribute);

			if (null != attributeInstance)
			{
				// A non-string CompareToValue gives null here.
				return ((IgnoreErrorsIfNotAttribute)attributeInstance).CompareToValue as string;
			}

			return null;
		}

	}


	/// <summary>
	/// Used to signal in validation.js that if the given dependenton property
	/// does not have a value that the error should be set invalid regardless of the
	/// comparison values of the properties this attribute is placed on.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public class IgnoreErrorsIfNotAttribute : Attribute
	{
		public IgnoreErrorsIfNotAttribute(string propertyToCheck, object compareToValue)
		{
			PropertyToCheck = propertyToCheck;
			CompareToValue = compareToValue;
		}

		public string PropertyToCheck { get; set; }
		public object CompareToValue { get; set; }
	}
}
