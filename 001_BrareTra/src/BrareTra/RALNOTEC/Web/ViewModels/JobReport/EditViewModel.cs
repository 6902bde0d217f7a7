/*
 * Holds the settings of a custom job report for an MVC edit form: the name, description, type,
 * search criteria, columns, totalling, page-break and paper choices, and who last modified it.
 * Three computed properties turn the visible columns into dropdown lists, one for each
 * SelectedTotalOnColumn string. Columns must be set before those lists are read.
 */
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Resources;
using System.Web.Mvc;
using System.Web.UI;
using Resources = BrareTra.RALNOTEC.WebResources.JobReport.Create;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobReport
{
   public class EditViewModel
   {
      /// <summary>
      /// Public constant for a "no column" choice; the three lists below never add an item with
      /// this value themselves.
      /// </summary>
      public const string EmptyTotalOnColumnKey = "__none__";

      public EditViewModel()
      {

      }

      public int JobCustomReportId { get; set; }

      public int UserId { get; set; }

      /// <summary>
      /// Validation fails with the NameMissingError resource text when the name is missing.
      /// </summary>
      [Required(ErrorMessageResourceType = typeof(WebResources.JobReport.Create), ErrorMessageResourceName = "NameMissingError")]
      public string ReportName { get; set; }

      public string ReportDescription { get; set; }

      public PAJobReportType ReportType { get; set; }

      public JobSearchCriteriaViewModel SearchCriteriaModel { get; set; }

      public List<JobColumnViewModel> Columns { get; set; }

      public JobColumnViewModel ColumnTemplate { get; set; }

      public List<SelectListItem> TotalOnColumns { get; set; }

      public bool TotalOnColumnOne { get; set; }

      public bool TotalOnColumnTwo { get; set; }

      public string SelectedTotalOnColumn1 { get; set; }

      public string SelectedTotalOnColumn2 { get; set; }

      public string SelectedTotalOnColumn3 { get; set; }

      /// <summary>
      /// The totals, grand-total and page-break flags start true on a new model.
      /// </summary>
      public bool ShowJobCostTotals { get; set; } = true;

      public bool ShowJobCountTotals { get; set; } = true;

      public PAUnitTotal UnitTotal { get; set; }

      public bool ShowGrandTotal { get; set; } = true;

      public DateTime DateModified { get; set; }

      public string UserModified { get; set; }

      public ReportPaperSize PaperType { get; set; }

      public bool PageBreakOnColumnOne { get; set; } = true;

      public bool PageBreakOnColumnTwo { get; set; } = true;

      /// <summary>
      /// Each read rebuilds the list from the visible columns, and reading it throws if Columns is
      /// null. Value and the match against SelectedTotalOnColumn1 both use the interpolated string
      /// of ReportJobColumn, so a selection is marked only when the stored string has that same
      /// form.
      /// </summary>
      public List<SelectListItem> AvailableTotalOnColumns1 =>
          Columns
            .Where(a => a.IsVisible)
            .Select(a =>
               new SelectListItem
               {
                  Text = a.CustomName,
                  Value = $"{a.ReportJobColumn}",
                  Selected = $"{a.ReportJobColumn}" == SelectedTotalOnColumn1
               }
            )
            .ToList();

      /// <summary>
      /// Same as the first list, but the marked item is the one matching SelectedTotalOnColumn2.
      /// </summary>
      public List<SelectListItem> AvailableTotalOnColumns2 =>
         Columns
            .Where(a => a.IsVisible)
            .Select(a =>
               new SelectListItem
               {
                  Text = a.CustomName,
                  Value = $"{a.ReportJobColumn}",
                  Selected = $"{a.ReportJobColumn}" == SelectedTotalOnColumn2
               }
            )
            .ToList();

      /// <summary>
      /// Same again for SelectedTotalOnColumn3; the three lists mark their selections
      /// independently.
      /// </summary>
      public List<SelectListItem> AvailableTotalOnColumns3 =>
          Columns
            .Where(a => a.IsVisible)
            .Select(a =>
               new SelectListItem
               {
                  Text = a.CustomName,
                  Value = $"{a.ReportJobColumn}",
                  Selected = $"{a.ReportJobColumn}" == SelectedTotalOnColumn3
               }
            )
            .ToList();
   }
}
