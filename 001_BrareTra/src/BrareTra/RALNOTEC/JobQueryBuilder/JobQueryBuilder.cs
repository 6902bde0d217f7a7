/*
 * Internal building blocks for job queries. Each piece (function, group by, join, order by,
 * restriction) returns its own text as a StringBuilder. A query builder assembles them into a
 * QueryBuilderResult, and the job variant can build a single page of it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    interface IFunction
    {
        string FunctionCall { get; }
        bool FunctionSet { get;}
        Column Column { get; }
    }

    interface IGroupBy
    {
        StringBuilder GetGroupBy();
    }

    interface IJoin
    {
        StringBuilder GetJoin();
        Table Table { get; }
    }

    interface IOrderBy
    {
        StringBuilder GetOrderBy();
        Column Column { get; }
    }

    interface IQueryBuilder
    {
        QueryBuilderResult Build();
    }

    interface IJobQueryBuilder : IQueryBuilder
    {
        QueryBuilderResult Build(int pageIndex, int pageSize);
    }

    /// <summary>
    /// Besides its text, a restriction lists the columns it needs and the named parameter values
    /// its text refers to.
    /// </summary>
    interface IRestriction
    {
        List<Column> RequiredColumns { get; }
        Dictionary<string, object> NamedParameters { get; }
        StringBuilder GetRestriction();
    }


    /// <summary>
    /// Flag values combine by bits; for example, Identifier | Totalable is 3.
    /// </summary>
    [Flags]
    enum PAJobColumnAttributes
    {
        None = 0,
        Identifier = 1,
        Totalable = 2,
        CustomFieldDescription = 4,
        CustomFieldCode = 8,
        CustomFieldCodeWithDescription = 16,
        ReportParameterMulti = 32,
        ReportParameterSingleSelect = 64,
        // a column only an aggregate reads (COUNT(*)); a custom field's lookup and id columns
        AggregateOnly = 128,
        Lookup = 256,
        CustomFieldId = 512
    }
}
