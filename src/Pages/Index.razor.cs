/*
 * Renders the site's home page, plus an onboarding panel whose content depends on the user's
 * recruitment application status. The panel is shown only to signed-in users who lack the Herald
 * role. OnInitializedAsync reads the authentication state and, for a user with a discord.id claim
 * who is not a Herald, loads the application status into the status property. BuildRenderTree
 * nests two AuthorizeView components and hands the candidate case to BuildCandidateContent, which
 * picks the panel from that status. The accept link in the accepted state calls
 * handleTokenRefresh, which renews the token, logs in with it and navigates back to this route.
 */
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.MainWebsite.Web.Shared;
using FENRADEX.MainWebsite.Web.Shared.OAuth2;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;

namespace FENRADEX.MainWebsite.Web.Client.Pages
{
    /// <summary>
    /// Binds the component to the root path; handleTokenRefresh navigates to this same path after
    /// logging in with a renewed token.
    /// </summary>
    [Microsoft.AspNetCore.Components.Route("/")]
    public class Index : PageBase
    {
        /// <summary>
        /// Stays null until OnInitializedAsync assigns it, and stays null for any user who fails
        /// the claim and role check there. BuildCandidateContent treats null the same as
        /// ApplicationStatusStatus.None.
        /// </summary>
        public ApplicationStatus status { get; set; }
        /// <summary>
        /// Used only in OnInitializedAsync, to read the current user's claims and roles before
        /// deciding whether to fetch an application status.
        /// </summary>
        [Microsoft.AspNetCore.Components.Inject] public AuthenticationStateProvider AuthStateProvider { get; set; }

        /// <summary>
        /// The tree is built by hand, so each sequence number is a fixed literal that identifies
        /// its position for Blazor's diffing. Numbers 0 to 4 are used here, 5 to 41 inside
        /// BuildCandidateContent and 42 onward for the static text. New frames need new,
        /// non-colliding literals rather than computed values.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The outer AuthorizeView is given only an Authorized fragment, so an anonymous
            // visitor gets nothing from this component and sees only the static markup that
            // follows it.
            builder.OpenComponent<AuthorizeView>(0);
            builder.AddAttribute(1, "Authorized", new RenderFragment<AuthenticationState>(authorizedContext => authorizedBuilder =>
            {
                // The inner view is given only a NotAuthorized fragment. An authenticated user in
                // the Herald role therefore sees no panel, and every other authenticated user sees
                // the candidate content.
                authorizedBuilder.OpenComponent<AuthorizeView>(2);
                // This must name the same role as the IsInRole check in OnInitializedAsync. If
                // they drifted apart, a user could see the panel without a status having been
                // fetched, and the null status would show the apply link.
                authorizedBuilder.AddComponentParameter(3, "Roles", "Herald");
                authorizedBuilder.AddAttribute(4, "NotAuthorized", new RenderFragment<AuthenticationState>(candidateContext => candidateBuilder =>
                {
                    // The fragment writes into its own candidateBuilder, so
                    // BuildCandidateContent's sequence numbers belong to that fragment's frames
                    // rather than to the outer builder.
                    BuildCandidateContent(candidateBuilder);
                }));
                authorizedBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            // Everything from here on is rendered for every visitor, signed in or not.
            // AddMarkupContent inserts its string as raw HTML without encoding, so each string
            // must be well-formed markup on its own.
            builder.AddMarkupContent(42, "\r\n        \r\n        ");
            builder.AddMarkupContent(43, "<p class=\"lead\">The Iron Vanguard (FENRADEX) is a cadre of action and results-oriented professionals who accept significant, demanding responsibilities and accountability for results.</p>\r\n");
            builder.AddMarkupContent(44, "<div class=\"text-center\"><iframe src=\"https://www.youtube.com/embed/CjyJLGXSYhI\" title=\"YouTube video player\" style=\"width: 720px; height: 415px;margin: 15px;\"></iframe></div>\r\n");
            builder.AddMarkupContent(45, "<h1>History</h1>\r\n\r\n ");
            // The whole history timeline is a single markup frame. Editing its text changes only
            // this string; there are no separate frames or sequence numbers inside it.
            builder.AddMarkupContent(46, "<div class=\"row\"><div class=\"col-md-12\"><div class=\"card\"><div class=\"card-body\"><h6 class=\"card-title\">&nbsp;</h6>\r\n                    <div id=\"content\"><ul class=\"timeline\"><li class=\"event\" data-date=\"2681\"><p>The Vanduul, a nomadic leeward race in the west, starts raiding our new settlements in the Tevarin systems and disappearing. They seemingly have no homeworld; each Vanduul clan is a roaming fleet, making them exceedingly hard to catch.</p></li>\r\n                            <li class=\"event\" data-date=\"2715 - 2788\"><p>The military regime reaches a plateau. While the human populace has been somewhat beaten into submission, there’s a current of subversion in the culture. People are starting to see the cracks in the system. Activist groups launch attacks against the political/propaganda machine. The military is stretched thin, bracing for war with Xi’An, chasing down Vanduul raiders, and trying to maintain security on the human systems. The Imperator’s power is waning.</p></li>\r\n                            <li class=\"event\" data-date=\"2920\"><p>The Vanduul attacks are growing in frequency and the UEE is perceived to be doing nothing about it. After more than a century of steadily shrinking military expenditures due in large part to a combination of fear and disillusionment toward the UEE government’s post-Messer era war machine.</p></li>\r\n                            <li class=\"event\" data-date=\"2945\"><h3>Closing Ceremony</h3>\r\n                                <p>The Vanduul attack the Vega system in full force, destroying the blockade around the Vega side of the jump point. Vanduul forces do battle over, and make planetfall on Vega II. The system is saved from occupation due in largest part to the tmely arrival of Admiral Bishop’s fleet from its location: a jump point away.</p></li></ul></div></div></div></div></div>\r\n");
            builder.AddMarkupContent(47, "<div class=\"text-center\"><iframe src=\"https://www.youtube.com/embed/izdRLkV4-FU\" title=\"YouTube video player\" style=\"width: 720px;height: 415px;margin: 15px;\"></iframe></div>\r\n\r\n");
            builder.AddMarkupContent(48, "<h1>What is it that drives you?</h1>\r\n");
            builder.AddMarkupContent(49, "<p class=\"lead\">In the vast expanses of time and space what singular moment defines you? …That first moment when you tasted the air of a world other than your own? When you climbed into your father’s lap and got your first real glimpse of what it meant to fly? Or was it the first time you heard about some new discovery or innovation? Individually; we’ve all had our imaginations captured by something. For my part – for our part; that singular, shining, bleeding moment …that defining clarion that set us upon our true path was Aremis …was Vega 2.</p>\r\n");
            builder.AddMarkupContent(50, "<h1>For us - The founding Members</h1>\r\n");
            builder.AddMarkupContent(51, "<p class=\"lead\">For us – the founding members; that was where things truly began. On October 5th, 2945; the Vanduul ran the blockade and started laying waste the Vega side of the jump point: We were more ready than I think the Vanduul expected, but in the chaos of that conflict; every military axiom imaginable came to life: friendly fire …isn’t, Foxholes make fast friends, no plan survives contact with the enemy, there are no Atheists in the trenches, and so on. Men, women, and children suffered and died, bringing to life all of the horror stories such invasions always have throughout Earth’s history. It also saw shining examples of bravery, creativity, stalwartness, and raw will. The best and worst in aching harmony.</p>\r\n");
            builder.AddMarkupContent(52, "<p class=\"lead\">Colonel Crandal’s forces held the line until Admiral Bishop arrived, and while every passing moment saw more ground taken by the vanduul, we made them bleed for it.\r\n\r\n    It never should have happened. Oh, blood was always going to be spilled, of course, but we allowed that inevitability to come to pass on civilian soil, not on a propper battlefield (if such a thing exists.) Vanduul aggression had stood for years as the Sword of Damocles, and we did nothing. John Stuart Mill once famously said “Bad men need nothing more to compass their ends, than that good men should look on and do nothing.” Funny how more than 1,000 years have passed since that quote was first uttered,(England – St. Andrews in 1867, by the way,) and we’ve learned nothing from it.\r\n\r\n    The battle was won, the dead counted and seen to, and we thought “Alright, they’ve seen the light. The UEE has officially declared war on the Vanduul – a joke in and of itself, given that the Vanduul drew first blood, but there must be rules even in war, I suppose. It must be said that funds were raised and allocated, new committees and task forces formed, and equipment and recruitment were arriving with far more frequency than they had been in years prior. But it was still ploddingly, painfully slow work.<br><br><br>\r\n\r\n    Meanwhile; the age of the Free Company had come back around, just as it had more than a thousand years prior. With the MMA (Militia Mobilization Act) still firmly in play, and more and more systems opting to rely on such sell-spark companies over the hope of full and rapid military mobilization; we who had been wounded in action, or come to the end of our respective tours of duty were faced with a decision. Would we serve the UEE , our families, and ourselves best by remaining in the UEE military, or governmental positions, while bureaucrats and parliamentarians weighed the lives of unnumbered civilians against the UEC they so often coveted, or would we do better to strike out on our own? There were, are, and likely always will be, those in power who’s greed thrives and fflourishes, blissfully ignorant of the blood spilled to keep them from living or dying under the yoke, or the heel of the vanduul. Would we do better to try and shield the next generation of UEE soldiers and civilians from within the system we’d sworn to protect, or to redefine ourselves as a Free Company, operating without the fetters of a bloated bureaucracy to bind our hands?<br><br><br>\r\n\r\n    In the end; we decided on the latter course. We were among the many voices which had warned the UEE , civilian and government official alike, that the Vanduul were a clear and present danger – that we were underfunded and ill prepared for the attack which was only a matter of time. Our words were ignored. Our warnings were forgotten. While we would remain loyal to the idea and ideals of the UEE , and the military as a whole; it was time for us to venture out and form our own Free Company.<br><br><br>\r\n\r\n    We chose the name “The Iron Vanguard,” and we tell the new recruits the tale of our beginnings so that we don’t repeat the mistakes made by those who once pulled our strings, and let loose the sword from on-high by keeping us underfunded and unprepared for the eventual wave of Vanduul aggression.\r\n\r\n    We were there, at Vega 2 when the hammer fell.<br>\r\n    We’ll be there when and where it falls again.<br>\r\n    Where will you be?<br>\r\n    ~Alex R. Morgan<br>\r\n    Iron Vanguard<br>\r\n    12/2/2947</p>");
        }

        /// <summary>
        /// Opens three nested divs here that are closed only at the end of the method. Any branch
        /// added in between must leave its own OpenElement and CloseElement calls balanced, or the
        /// closing calls will end the wrong elements.
        /// </summary>
        private void BuildCandidateContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "container-fullwidth");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "jumbotron jumbotron-fluid");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "container");
            // The welcome text and the four step headings up to "READY TO CONTINUE ONBOARDING?"
            // are rendered for every candidate, whatever their application status.
            builder.AddMarkupContent(11, "<h1 class=\"display-5\">Welcome, candidate</h1>\r\n                            ");
            builder.AddMarkupContent(12, "<p class=\"lead\">Your first step is to join the Sector 7 discord - <a href=\"https://discord.gg/INVITE_CODE\" class=\"badge badge-success\">CLICK HERE</a> - after that, your next Steps:</p>\r\n                            ");
            builder.AddMarkupContent(13, "<h2 class=\"display-6\">EXPLORE OUR HISTORY</h2>\r\n                            ");
            builder.AddMarkupContent(14, "<p class=\"lead\">Spend some time learning about FENRADEX by perusing our video and text archives.</p>\r\n                            ");
            builder.AddMarkupContent(15, "<h2 class=\"display-6\">WATCH RECRUITMENT VIDEOS</h2>\r\n                            ");
            builder.AddMarkupContent(16, "<p class=\"lead\">Review the sorts of operations and recruitment material we produce.</p>\r\n                            ");
            builder.AddMarkupContent(17, "<h2 class=\"display-6\">JOIN THE CONVERSATION</h2>\r\n                            ");
            builder.AddMarkupContent(18, "<p class=\"lead\">Both the Sector 7 Lounge and Other Games channels on Discord are open to any and everyone. Just be mindful that you may be walking into a conversation or other off-duty activity already in progress.</p>\r\n                            ");
            builder.AddMarkupContent(19, "<h2 class=\"display-6\">READY TO CONTINUE ONBOARDING?</h2>");
            // Blazor renders once while OnInitializedAsync is still awaiting. A candidate who is
            // about to receive a status therefore briefly sees the apply link before the re-render
            // replaces it.
            if (status == null || status.Status == ApplicationStatusStatus.None)
            {
                builder.OpenElement(20, "p");
                builder.AddAttribute(21, "class", "lead");
                builder.OpenElement(22, "a");
                // The link target comes from PageRoutes.Apply() rather than a literal, so the
                // apply route is defined in one place.
                builder.AddAttribute(23, "href", PageRoutes.Apply());
                builder.AddAttribute(24, "class", "badge badge-success");
                builder.AddContent(25, "Click here to get started!");
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                // Only Pending, Rejected and Accepted have cases. Any other value renders nothing
                // after the heading, and the three closing calls below still run.
                switch (status.Status)
                {
                    case ApplicationStatusStatus.Pending:
                        // A pending application gets a single static paragraph with no link or
                        // action.
                        builder.AddMarkupContent(26, "<p class=\"lead\">Your application is currently under review by the recruitment department of Iron Vanguard Command. In the meantime, camaraderie is key. It dramatically impacts your chances of victory in the verse, and it's never too early to start building it. While we process your paperwork, feel free to join us in either the Sector 7 Lounge, or Other Games voice channels.</p>");
                        break;
                    case ApplicationStatusStatus.Rejected:
                        // Rejection is likewise one static paragraph; nothing on the page offers a
                        // way to reapply.
                        builder.AddMarkupContent(27, "<p class=\"lead\">After careful review of your application, Iron Vanguard Command has  determined that we would not be a good fit for one another at this time.  We appreciate your interest and wish you well on your future endeavors.</p>");
                        break;
                    case ApplicationStatusStatus.Accepted:
                        // The accepted content sits inside its own div, closed after the accept
                        // paragraph. It is the only case that opens elements, and it must close
                        // its div and paragraph before the break.
                        builder.OpenElement(28, "div");
                        builder.AddMarkupContent(29, "<p class=\"lead\">Congratulations, Recruit,</p>\r\n                                            ");
                        builder.AddMarkupContent(30, "<p class=\"lead\">Your application to join the Iron Vanguard has been accepted.</p>\r\n                                            ");
                        builder.AddMarkupContent(31, "<p class=\"lead\">Here are your next steps:</p>\r\n                                            ");
                        builder.AddMarkupContent(32, "<ul><li>ITC: Click on the COURSES tab and take the ITC. This foundational training is crucial.</li>\r\n                                                <li>Hops: Monitor the Operations Feed channel in Sector 7 and get involved. To progress, you'll need to participate in at least 3 Hops over the next few weeks.</li>\r\n                                                <li>Company Intake: Request a voice interview with a member of FENRADEX Command Staff. This will determine which Company aligns best with your interests and availability. While we encourage Heralds to avoid excessive jumping between companies, transfers can usually be arranged without issues.</li></ul>\r\n                                            ");
                        builder.AddMarkupContent(33, "<p class=\"lead\">Finally, jump into voice in Sector 7 and get to know your fellow Heralds.<br>\r\n                                                Welcome, Herald.<br>\r\n                                                K7</p>\r\n                                            ");
                        builder.OpenElement(34, "p");
                        builder.AddAttribute(35, "class", "lead");
                        builder.OpenElement(36, "a");
                        builder.AddAttribute(37, "href", "#");
                        // The factory is given this as the receiver, so the component re-renders
                        // after the async handler finishes. The handler takes no arguments, so the
                        // MouseEventArgs from the click are not used.
                        builder.AddAttribute(38, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, handleTokenRefresh));
                        builder.AddAttribute(39, "class", "badge badge-success");
                        builder.AddContent(40, "CLICK HERE");
                        builder.CloseElement();
                        // This text follows the anchor inside the same paragraph, so the link
                        // reads as part of one sentence.
                        builder.AddContent(41, " to accept.");
                        builder.CloseElement();
                        // Closes the accepted-state wrapper div opened at the start of the case,
                        // leaving only the three outer divs open.
                        builder.CloseElement();
                        break;
                }
            }
            // These three calls close the container, jumbotron and container-fullwidth divs in
            // reverse order of opening. They run on every path through the status check.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Runs once per component instance. The status fetch happens only after the authentication
        /// state is known, so no request is sent for anonymous users or Heralds.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            var authState = await AuthStateProvider.GetAuthenticationStateAsync();
            // A user with a discord.id claim and no Herald role passes, and their status is
            // fetched. A user who has the Herald role, or who lacks the claim, skips the call, so
            // status stays null. The claim type is compared with ordinary string equality, so it
            // must match exactly, including case.
            if (authState.User.Claims.Any(e => e.Type == "discord.id") && !authState.User.IsInRole("Herald"))
            {
                // The awaited result is assigned directly with no exception handling here, so a
                // failing call surfaces from initialization. After it completes, Blazor re-renders
                // and the status-specific panel replaces the apply link.
                this.status = await this.Api.Candidate.GetApplicationStatus();
            }
        }

        /// <summary>
        /// Runs when the accept link in the Accepted panel is clicked. A null token ends the method
        /// silently, with no login or navigation, so the link simply stays on screen.
        /// </summary>
        private async Task handleTokenRefresh()
        {
            var token = await this.Api.Authentication.RenewToken();
            if (token != null)
            {
                // Login is awaited before navigating, so the renewed token is handed to
                // LoginService before the route changes.
                await this.LoginService.Login(token.Token);
                // forceLoad false keeps the navigation inside the running app instead of reloading
                // from the server, and replace false adds a new browser history entry.
                NavigationManager.NavigateTo("/", forceLoad: false, replace: false);
            }
        }
    }
}
