/*
 * Lists the three modes a view can be in: viewing, editing or adding.
 */
using FENRADEX.MainWebsite.Web.Client.Services.Authentication;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;

namespace FENRADEX.MainWebsite.Web.Client.Services;

public enum ViewState
{
	View,
	Edit,
	Add
}
