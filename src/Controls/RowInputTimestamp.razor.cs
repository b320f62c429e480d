/*
 * Shows a Timestamp's creation and last-modified times as two disabled date-time rows, and renders
 * nothing when Value is null. ValueChanged and ValueExpression bind each row to the matching
 * property of the Timestamp object itself, so a change raised by a row is written straight back
 * into that object.
 */
using GoLive.Blazor.Controls;
using GoLive.Saturn.Data.Entities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Linq.Expressions;

namespace FENRADEX.MainWebsite.Web.Client.Controls
{
	public class RowInputTimestamp : ComponentBase
	{
		protected override void BuildRenderTree(RenderTreeBuilder __builder)
		{
			if (Value != null)
			{
				if (Value.CreatedDate.HasValue)
				{
					__builder.OpenComponent<RowInputDateTime<DateTime?>>(0);
					__builder.AddComponentParameter(1, "Label", "First Seen");
					__builder.AddComponentParameter(2, "Enabled", new bool?(false));
					__builder.AddComponentParameter(3, "Value", Value.CreatedDate);
					__builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, (DateTime? date) => { Value.CreatedDate = date; }));
					__builder.AddComponentParameter(5, "ValueExpression", (Expression<Func<DateTime?>>)(() => Value.CreatedDate));
					__builder.CloseComponent();
				}
				// Each date is checked on its own, so a Timestamp with only CreatedDate set shows
				// just the First Seen row.
				if (Value.LastModifiedDate.HasValue)
				{
					__builder.OpenComponent<RowInputDateTime<DateTime?>>(6);
					__builder.AddComponentParameter(7, "Label", "Last Updated");
					__builder.AddComponentParameter(8, "Enabled", new bool?(false));
					__builder.AddComponentParameter(9, "Value", Value.LastModifiedDate);
					__builder.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, (DateTime? date) => { Value.LastModifiedDate = date; }));
					__builder.AddComponentParameter(11, "ValueExpression", (Expression<Func<DateTime?>>)(() => Value.LastModifiedDate));
					__builder.CloseComponent();
				}
			}
		}

		[Parameter]
		public Timestamp Value { get; set; }
	}
}
