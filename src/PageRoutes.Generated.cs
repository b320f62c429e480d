/*
 * Maps each client page to its URL path and offers it in two forms: a static method that returns
 * the path as a string, and a NavigationManager extension of the same name that builds the same
 * path and navigates to it. Routes without parameters are fixed literals. Routes ending in an Id
 * insert it as the last path segment, and the sign-in route appends optional query-string values.
 * Methods share no state, so each call builds its URL afresh from its arguments. Each pair repeats
 * its literal, so a path change must be made in both members to keep links and navigation
 * agreeing.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.WebUtilities;

namespace FENRADEX.MainWebsite.Web.Client
{
    /// <summary>
    /// The class is static because C# allows extension methods only in a non-generic static class.
    /// Same-named overloads are told apart by the NavigationManager receiver:
    /// PageRoutes.Admin_Award() yields "/Admin/Award", while navigationManager.Admin_Award() goes
    /// there.
    /// </summary>
    public static class PageRoutes
    {
        /// <summary>
        /// Returns a root-relative constant such as "/Admin/AfterActionReport". The leading slash
        /// means that, once resolved to an absolute URI, it sits at the host root rather than under
        /// the current page's path.
        /// </summary>
        public static string Admin_AfterActionReport()
        {
            string url = "/Admin/AfterActionReport";
            return url;
        }      
        /// <summary>
        /// With forceLoad true, NavigateTo skips client-side routing and loads the page from the
        /// server. With replace true, it overwrites the current history entry instead of adding
        /// one, so Back skips the page being left. Both default to false, which gives an ordinary
        /// in-app navigation.
        /// </summary>
        public static void Admin_AfterActionReport(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Admin/AfterActionReport";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// Id is inserted unchanged as the last segment: Id "7" gives
        /// "/Admin/AfterActionReport/View/7", and a null Id gives "/Admin/AfterActionReport/View/"
        /// with an empty final segment.
        /// </summary>
        public static string Admin_AfterActionReport_View(string Id)
        {
            string url = $"/Admin/AfterActionReport/View/{Id}";
            return url;
        }      
        /// <summary>
        /// Builds the same string as the static overload above and passes it to NavigateTo, so both
        /// point at one page only while their two templates stay identical.
        /// </summary>
        public static void Admin_AfterActionReport_View(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Admin/AfterActionReport/View/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// Add routes take no Id. The path is the collection path plus "/Add", here
        /// "/Admin/Award/Add".
        /// </summary>
        public static string Admin_Award_Add()
        {
            string url = "/Admin/Award/Add";
            return url;
        }      
        public static void Admin_Award_Add(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Admin/Award/Add";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// Edit and View routes for one entity differ only in the segment before the Id: Id "12"
        /// gives "/Admin/Award/Edit/12" here and "/Admin/Award/View/12" from Admin_Award_View.
        /// </summary>
        public static string Admin_Award_Edit(string Id)
        {
            string url = $"/Admin/Award/Edit/{Id}";
            return url;
        }      
        public static void Admin_Award_Edit(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Admin/Award/Edit/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        public static string Admin_Award_View(string Id)
        {
            string url = $"/Admin/Award/View/{Id}";
            return url;
        }      
        public static void Admin_Award_View(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Admin/Award/View/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// "/Admin/Award" is a prefix of the Add, Edit and View paths above, but nothing derives
        /// one from another. Each method holds its own full literal, so renaming the collection
        /// segment means editing all of them.
        /// </summary>
        public static string Admin_Award()
        {
            string url = "/Admin/Award";
            return url;
        }      
        public static void Admin_Award(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Admin/Award";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// Course repeats the Award pattern under "/Admin/Course": Add with no argument, Edit and
        /// View with an Id, and a bare list path.
        /// </summary>
        public static string Admin_Course_Add()
        {
            string url = "/Admin/Course/Add";
            return url;
        }      
        public static void Admin_Course_Add(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Admin/Course/Add";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// Id "abc" gives "/Admin/Course/Edit/abc". The parameter is a string, so non-numeric keys
        /// pass through as written.
        /// </summary>
        public static string Admin_Course_Edit(string Id)
        {
            string url = $"/Admin/Course/Edit/{Id}";
            return url;
        }      
        public static void Admin_Course_Edit(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Admin/Course/Edit/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        public static string Admin_Course_View(string Id)
        {
            string url = $"/Admin/Course/View/{Id}";
            return url;
        }      
        public static void Admin_Course_View(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Admin/Course/View/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        public static string Admin_Course()
        {
            string url = "/Admin/Course";
            return url;
        }      
        public static void Admin_Course(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Admin/Course";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// A single fixed page with no Id: the result is always "/Admin/DiscordAdmin".
        /// </summary>
        public static string Admin_DiscordAdmin()
        {
            string url = "/Admin/DiscordAdmin";
            return url;
        }      
        public static void Admin_DiscordAdmin(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Admin/DiscordAdmin";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// The attempt's Id becomes the last segment, e.g. "/Admin/ExamAttempt/Edit/3". The same Id
        /// given to Admin_ExamAttempt_View gives "/Admin/ExamAttempt/View/3".
        /// </summary>
        public static string Admin_ExamAttempt_Edit(string Id)
        {
            string url = $"/Admin/ExamAttempt/Edit/{Id}";
            return url;
        }      
        public static void Admin_ExamAttempt_Edit(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Admin/ExamAttempt/Edit/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        public static string Admin_ExamAttempt_View(string Id)
        {
            string url = $"/Admin/ExamAttempt/View/{Id}";
            return url;
        }      
        public static void Admin_ExamAttempt_View(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Admin/ExamAttempt/View/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        public static string Admin_ExamAttempt()
        {
            string url = "/Admin/ExamAttempt";
            return url;
        }      
        public static void Admin_ExamAttempt(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Admin/ExamAttempt";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// These admin exam paths are separate from the public "/Exam" routes further down:
        /// Admin_Exam_View("5") gives "/Admin/Exam/View/5", while Exam_ViewExam("5") gives
        /// "/Exam/ViewExam/5".
        /// </summary>
        public static string Admin_Exam_Add()
        {
            string url = "/Admin/Exam/Add";
            return url;
        }      
        public static void Admin_Exam_Add(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Admin/Exam/Add";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        public static string Admin_Exam_Edit(string Id)
        {
            string url = $"/Admin/Exam/Edit/{Id}";
            return url;
        }      
        public static void Admin_Exam_Edit(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Admin/Exam/Edit/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        public static string Admin_Exam_View(string Id)
        {
            string url = $"/Admin/Exam/View/{Id}";
            return url;
        }      
        public static void Admin_Exam_View(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Admin/Exam/View/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        public static string Admin_Exam()
        {
            string url = "/Admin/Exam";
            return url;
        }      
        public static void Admin_Exam(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Admin/Exam";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// Herald has Edit, View and list routes under "/Admin/Herald". Id "h1" gives
        /// "/Admin/Herald/Edit/h1".
        /// </summary>
        public static string Admin_Herald_Edit(string Id)
        {
            string url = $"/Admin/Herald/Edit/{Id}";
            return url;
        }      
        public static void Admin_Herald_Edit(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Admin/Herald/Edit/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        public static string Admin_Herald_View(string Id)
        {
            string url = $"/Admin/Herald/View/{Id}";
            return url;
        }      
        public static void Admin_Herald_View(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Admin/Herald/View/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        public static string Admin_Herald()
        {
            string url = "/Admin/Herald";
            return url;
        }      
        public static void Admin_Herald(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Admin/Herald";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// The admin routes use the singular segment "HopType", while the public list page uses
        /// "/HopTypes" (see HopTypes). The two differ by one letter and are not interchangeable.
        /// </summary>
        public static string Admin_HopType_Add()
        {
            string url = "/Admin/HopType/Add";
            return url;
        }      
        public static void Admin_HopType_Add(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Admin/HopType/Add";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        public static string Admin_HopType_Edit(string Id)
        {
            string url = $"/Admin/HopType/Edit/{Id}";
            return url;
        }      
        public static void Admin_HopType_Edit(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Admin/HopType/Edit/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        public static string Admin_HopType_View(string Id)
        {
            string url = $"/Admin/HopType/View/{Id}";
            return url;
        }      
        public static void Admin_HopType_View(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Admin/HopType/View/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        public static string Admin_HopType()
        {
            string url = "/Admin/HopType";
            return url;
        }      
        public static void Admin_HopType(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Admin/HopType";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// The action name sits between "Hop" and the Id, like Edit and View: Id "9" gives
        /// "/Admin/Hop/CompleteAAR/9".
        /// </summary>
        public static string Admin_Hop_CompleteAAR(string Id)
        {
            string url = $"/Admin/Hop/CompleteAAR/{Id}";
            return url;
        }      
        public static void Admin_Hop_CompleteAAR(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Admin/Hop/CompleteAAR/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// Id "9" gives "/Admin/Hop/EditAttendees/9", which targets the same record as
        /// Admin_Hop_Edit("9") but a different page.
        /// </summary>
        public static string Admin_Hop_EditAttendees(string Id)
        {
            string url = $"/Admin/Hop/EditAttendees/{Id}";
            return url;
        }      
        public static void Admin_Hop_EditAttendees(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Admin/Hop/EditAttendees/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        public static string Admin_Hop_Add()
        {
            string url = "/Admin/Hop/Add";
            return url;
        }      
        public static void Admin_Hop_Add(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Admin/Hop/Add";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        public static string Admin_Hop_Edit(string Id)
        {
            string url = $"/Admin/Hop/Edit/{Id}";
            return url;
        }      
        public static void Admin_Hop_Edit(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Admin/Hop/Edit/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        public static string Admin_Hop_View(string Id)
        {
            string url = $"/Admin/Hop/View/{Id}";
            return url;
        }      
        public static void Admin_Hop_View(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Admin/Hop/View/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        public static string Admin_Hop()
        {
            string url = "/Admin/Hop";
            return url;
        }      
        public static void Admin_Hop(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Admin/Hop";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// Differs from Admin_Hop_CompleteAAR only in the action segment: Id "9" gives
        /// "/Admin/Hop/SubmitAAR/9" here and "/Admin/Hop/CompleteAAR/9" there.
        /// </summary>
        public static string Admin_Hop_SubmitAAR(string Id)
        {
            string url = $"/Admin/Hop/SubmitAAR/{Id}";
            return url;
        }      
        public static void Admin_Hop_SubmitAAR(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Admin/Hop/SubmitAAR/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// "/Admin" is the common prefix of every admin route in this class. This method returns
        /// just that prefix, and each other admin method spells out its own full path.
        /// </summary>
        public static string Admin()
        {
            string url = "/Admin";
            return url;
        }      
        /// <summary>
        /// Passing replace: true keeps the page being left out of browser history, so Back does not
        /// return to it.
        /// </summary>
        public static void Admin(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Admin";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// PromotionPacket has Edit, View and list routes: Id "p2" gives
        /// "/Admin/PromotionPacket/View/p2" from the View method and
        /// "/Admin/PromotionPacket/Edit/p2" here.
        /// </summary>
        public static string Admin_PromotionPacket_Edit(string Id)
        {
            string url = $"/Admin/PromotionPacket/Edit/{Id}";
            return url;
        }      
        public static void Admin_PromotionPacket_Edit(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Admin/PromotionPacket/Edit/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        public static string Admin_PromotionPacket_View(string Id)
        {
            string url = $"/Admin/PromotionPacket/View/{Id}";
            return url;
        }      
        public static void Admin_PromotionPacket_View(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Admin/PromotionPacket/View/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        public static string Admin_PromotionPacket()
        {
            string url = "/Admin/PromotionPacket";
            return url;
        }      
        public static void Admin_PromotionPacket(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Admin/PromotionPacket";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// Rank follows the full Add/Edit/View/list pattern under "/Admin/Rank". The Add path takes
        /// no Id.
        /// </summary>
        public static string Admin_Rank_Add()
        {
            string url = "/Admin/Rank/Add";
            return url;
        }      
        public static void Admin_Rank_Add(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Admin/Rank/Add";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// Id "4" gives "/Admin/Rank/Edit/4".
        /// </summary>
        public static string Admin_Rank_Edit(string Id)
        {
            string url = $"/Admin/Rank/Edit/{Id}";
            return url;
        }      
        public static void Admin_Rank_Edit(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Admin/Rank/Edit/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        public static string Admin_Rank_View(string Id)
        {
            string url = $"/Admin/Rank/View/{Id}";
            return url;
        }      
        public static void Admin_Rank_View(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Admin/Rank/View/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        public static string Admin_Rank()
        {
            string url = "/Admin/Rank";
            return url;
        }      
        public static void Admin_Rank(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Admin/Rank";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// Ship follows the same four-route pattern under "/Admin/Ship".
        /// </summary>
        public static string Admin_Ship_Add()
        {
            string url = "/Admin/Ship/Add";
            return url;
        }      
        public static void Admin_Ship_Add(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Admin/Ship/Add";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        public static string Admin_Ship_Edit(string Id)
        {
            string url = $"/Admin/Ship/Edit/{Id}";
            return url;
        }      
        public static void Admin_Ship_Edit(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Admin/Ship/Edit/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// Id "s1" gives "/Admin/Ship/View/s1".
        /// </summary>
        public static string Admin_Ship_View(string Id)
        {
            string url = $"/Admin/Ship/View/{Id}";
            return url;
        }      
        public static void Admin_Ship_View(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Admin/Ship/View/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        public static string Admin_Ship()
        {
            string url = "/Admin/Ship";
            return url;
        }      
        public static void Admin_Ship(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Admin/Ship";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// Routes from here on have no "/Admin" prefix. The result is the fixed path "/Apply".
        /// </summary>
        public static string Apply()
        {
            string url = "/Apply";
            return url;
        }      
        public static void Apply(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Apply";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// The public "/Course" list differs from the admin list "/Admin/Course" only by the
        /// prefix.
        /// </summary>
        public static string Course()
        {
            string url = "/Course";
            return url;
        }      
        public static void Course(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Course";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// Id "3" gives "/Course/View/3", not the admin "/Admin/Course/View/3".
        /// </summary>
        public static string Course_View(string Id)
        {
            string url = $"/Course/View/{Id}";
            return url;
        }      
        public static void Course_View(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Course/View/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// "/Dossier" takes no Id, so the page itself decides whose record to show from other
        /// state.
        /// </summary>
        public static string Dossier()
        {
            string url = "/Dossier";
            return url;
        }      
        public static void Dossier(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Dossier";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// A fixed two-segment path, "/Dossier/Promotion", with no parameter.
        /// </summary>
        public static string Dossier_Promotion()
        {
            string url = "/Dossier/Promotion";
            return url;
        }      
        public static void Dossier_Promotion(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Dossier/Promotion";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// Also fixed: "/Dossier/ViewLastPromotion". "Last" is in the literal, so no Id is passed.
        /// </summary>
        public static string Dossier_ViewLastPromotion()
        {
            string url = "/Dossier/ViewLastPromotion";
            return url;
        }      
        public static void Dossier_ViewLastPromotion(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Dossier/ViewLastPromotion";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        public static string Exam()
        {
            string url = "/Exam";
            return url;
        }      
        public static void Exam(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Exam";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// Id "e1" gives "/Exam/TakeExam/e1". The action segment is "TakeExam", not "Take".
        /// </summary>
        public static string Exam_TakeExam(string Id)
        {
            string url = $"/Exam/TakeExam/{Id}";
            return url;
        }      
        public static void Exam_TakeExam(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Exam/TakeExam/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// Id "e1" gives "/Exam/ViewExam/e1". This is the same Id slot as TakeExam with a different
        /// action segment.
        /// </summary>
        public static string Exam_ViewExam(string Id)
        {
            string url = $"/Exam/ViewExam/{Id}";
            return url;
        }      
        public static void Exam_ViewExam(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Exam/ViewExam/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// Fleet routes sit outside "/Admin" yet still include Add and Edit, giving "/Fleet/Add"
        /// here.
        /// </summary>
        public static string Fleet_Add()
        {
            string url = "/Fleet/Add";
            return url;
        }      
        public static void Fleet_Add(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Fleet/Add";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// Id "f2" gives "/Fleet/Edit/f2".
        /// </summary>
        public static string Fleet_Edit(string Id)
        {
            string url = $"/Fleet/Edit/{Id}";
            return url;
        }      
        public static void Fleet_Edit(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Fleet/Edit/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// Id "f2" gives "/Fleet/View/f2".
        /// </summary>
        public static string Fleet_View(string Id)
        {
            string url = $"/Fleet/View/{Id}";
            return url;
        }      
        public static void Fleet_View(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Fleet/View/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        public static string Fleet()
        {
            string url = "/Fleet";
            return url;
        }      
        public static void Fleet(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Fleet";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// This is the only route here with a lowercase, hyphenated path and query parameters
        /// instead of path segments. Both arguments are optional, so calling it with none returns
        /// the plain path "/signin-discord".
        /// </summary>
        public static string Signin_Discord(string Code = null, string JustShowPage = null)
        {
            string url = "/signin-discord";
            // The dictionary collects only the values that were supplied, so absent parameters
            // leave no key in the query string.
            var __parameters = new System.Collections.Generic.Dictionary<string, string>();
            // IsNullOrWhiteSpace treats null, "" and "   " alike, so none of them produces an
            // empty "Code=" pair.
            if (!String.IsNullOrWhiteSpace(Code))
            {
                // nameof(Code) yields "Code", so the query key matches the parameter name exactly,
                // capitals included.
                __parameters.Add(nameof(Code), Code.ToString());
            }
            if (!String.IsNullOrWhiteSpace(JustShowPage))
            {
                __parameters.Add(nameof(JustShowPage), JustShowPage.ToString());
            }
            // AddQueryString URL-encodes each key and value and appends them after "?". Code "a b"
            // gives "/signin-discord?Code=a%20b", and an empty dictionary leaves the path
            // unchanged.
            url = QueryHelpers.AddQueryString(url, __parameters);
            return url;
        }      
        /// <summary>
        /// Code and JustShowPage come before forceLoad and replace, so the two bools can be passed
        /// positionally only after both strings. Named arguments avoid that.
        /// </summary>
        public static void Signin_Discord(this NavigationManager manager,string Code = null, string JustShowPage = null, bool forceLoad = false, bool replace = false)
        {
            string url = "/signin-discord";
            var __parameters = new System.Collections.Generic.Dictionary<string, string>();
            if (!String.IsNullOrWhiteSpace(Code))
            {
                __parameters.Add(nameof(Code), Code.ToString());
            }
            if (!String.IsNullOrWhiteSpace(JustShowPage))
            {
                __parameters.Add(nameof(JustShowPage), JustShowPage.ToString());
            }
            // Builds the same query string as the static overload, so the navigated URL equals
            // Signin_Discord(Code, JustShowPage).
            url = QueryHelpers.AddQueryString(url, __parameters);
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// The public "/Hop" list is distinct from the admin list "/Admin/Hop".
        /// </summary>
        public static string Hop()
        {
            string url = "/Hop";
            return url;
        }      
        public static void Hop(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Hop";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// "/Awards" is plural, while the admin collection is the singular "/Admin/Award".
        /// </summary>
        public static string Awards()
        {
            string url = "/Awards";
            return url;
        }      
        public static void Awards(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/Awards";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        public static string HopTypes()
        {
            string url = "/HopTypes";
            return url;
        }      
        public static void HopTypes(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/HopTypes";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// Id "9" gives "/Hop/View/9". The admin counterpart is "/Admin/Hop/View/9".
        /// </summary>
        public static string Hop_View(string Id)
        {
            string url = $"/Hop/View/{Id}";
            return url;
        }      
        public static void Hop_View(this NavigationManager manager,string Id, bool forceLoad = false, bool replace = false)
        {
            string url = $"/Hop/View/{Id}";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
        /// <summary>
        /// "/" is the site root, and every other route in the class begins with this character.
        /// </summary>
        public static string Home()
        {
            string url = "/";
            return url;
        }      
        /// <summary>
        /// Navigating here with forceLoad true reloads the app from its root URL instead of
        /// switching pages on the client.
        /// </summary>
        public static void Home(this NavigationManager manager, bool forceLoad = false, bool replace = false)
        {
            string url = "/";
            manager.NavigateTo(url,forceLoad: forceLoad, replace: replace);
        }             
    }
}
