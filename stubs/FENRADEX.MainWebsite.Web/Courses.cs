// Part of the stand-in server: courses and enrolments.
using System.Security.Claims;
using FENRADEX.MainWebsite.Web.Shared.DTO;
using FENRADEX.Rhodius.Domain;
using GoLive.Saturn.Data.Entities;
using Microsoft.AspNetCore.Http.HttpResults;
using static FENRADEX.MainWebsite.Web.StandInServer;

namespace FENRADEX.MainWebsite.Web;

/// <summary>A member's place on a course; opening the course enrols, and passing its exam afterwards completes it.</summary>
public class CourseEnrollment : Entity
{
    public string UserId { get; set; } = "";
    public string CourseId { get; set; } = "";
    public DateTime DateEnrolled { get; set; }
    public DateTime? DateCompleted { get; set; }
}

public static class Courses
{
    public static void MapCourses(this WebApplication app)
    {
        app.MapCrud<Course>("Course", Recruitment, Recruitment, skip: "Get");
        var group = app.MapGroup("/api/Course").RequireAuthorization(Herald);

        // The caller's courses: enrolled (not yet completed), available by rank (not yet enrolled), completed.
        group.MapGet("GetEligibleCourses", (ClaimsPrincipal principal, Store store) =>
        {
            var caller = store.Caller(principal);
            if (caller is null) return Results.Unauthorized();
            var rankOrder = store.Get<Rank>(caller.Rank?.Id)?.RankOrder ?? 0;
            var enrolments = Enrolments(store, caller.Id!);
            var courses = store.All<Course>();
            return store.Out(new CoursePage
            {
                EnrolledCourses = EnrollmentDtos(store, caller.Id!, false),
                AvailableCourses = courses.Where(c => c.RankOrderRequirementValue <= rankOrder && enrolments.All(e => e.CourseId != c.Id))
                    .Select(c => new Course_Limited { Id = c.Id, Name = c.Name, Description = c.Description }).ToList(),
                CompletedCourses = EnrollmentDtos(store, caller.Id!, true)
            });
        });

        // Opening a course enrols the caller once; the exam goes out with its name only, so no answers leak.
        group.MapGet("Get/{id}", (string id, ClaimsPrincipal principal, Store store) =>
        {
            var caller = store.Caller(principal);
            if (caller is null) return Results.Unauthorized();
            if (store.Get<Course>(id) is not { } course) return Results.NotFound();
            lock (store.Sync)
            {
                if (!store.All<CourseEnrollment>().Any(e => e.UserId == caller.Id && e.CourseId == id))
                    store.Save(new CourseEnrollment { UserId = caller.Id!, CourseId = id, DateEnrolled = DateTime.UtcNow });
            }
            var reply = (JsonHttpResult<Course>)store.Out(course);
            if (reply.Value?.Exam?.Item is { } exam) reply.Value.Exam.Item = new Exam { Id = exam.Id, Name = exam.Name };
            return reply;
        });

        group.MapGet("Unenroll/{id}", (string id, ClaimsPrincipal principal, Store store) =>
        {
            if (store.Get<CourseEnrollment>(id) is not { } enrolment || enrolment.UserId != principal.FindFirstValue("sub"))
                return Results.NotFound();
            store.Delete<CourseEnrollment>(id);
            return Results.Ok();
        });
    }

    /// <summary>The user's enrolments, completed or not yet, as the pages list them (the dossier too).</summary>
    public static List<CourseEnrollmentDTO> EnrollmentDtos(Store store, string userId, bool completed)
    {
        var courses = store.All<Course>();
        return Enrolments(store, userId).Where(e => e.DateCompleted.HasValue == completed)
            .Select(e => (e, c: courses.FirstOrDefault(c => c.Id == e.CourseId))).Where(x => x.c is not null)
            .Select(x => new CourseEnrollmentDTO
            {
                Id = x.e.Id, CourseId = x.c!.Id, CourseItemName = x.c.Name, CourseItemDescription = x.c.Description,
                DateEnrolled = x.e.DateEnrolled, DateCompleted = x.e.DateCompleted
            }).ToList();
    }

    /// <summary>The user's enrolments; one not yet completed is completed (and kept so) once the user holds a pass of the course's exam taken since enrolling.</summary>
    private static List<CourseEnrollment> Enrolments(Store store, string userId)
    {
        lock (store.Sync)
        {
            var enrolments = store.All<CourseEnrollment>().Where(e => e.UserId == userId).ToList();
            foreach (var enrolment in enrolments.Where(e => e.DateCompleted is null))
            {
                var examId = store.Get<Course>(enrolment.CourseId)?.Exam?.Id;
                var pass = store.All<ExamAttempt>().Where(a => examId != null && a.User?.Id == userId && a.Exam?.Id == examId
                    && a.Decision == true && a.TakenOn >= enrolment.DateEnrolled).MinBy(a => a.DecidedOn ?? a.TakenOn);
                if (pass is null) continue;
                enrolment.DateCompleted = pass.DecidedOn ?? pass.TakenOn;
                store.Save(enrolment);
            }
            return enrolments;
        }
    }
}
