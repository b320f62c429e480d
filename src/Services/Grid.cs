/*
 * Extension methods that turn paged responses or in-memory lists into HxGrid data provider
 * results, in synchronous and Task-returning forms. The PagedResponse and plain list overloads
 * pass the data through unchanged, while the overloads taking a GridDataProviderRequest let the
 * request shape the list.
 */
using Havit.Blazor.Components.Web.Bootstrap;

namespace FENRADEX.MainWebsite.Web.Client.Services
{
    public static class Grid
    {

        public static GridDataProviderResult<T> GetGridDataProvider<T>(this GoLive.Blazor.Controls.PagedResponse<T> Data)
        {
            if (Data is not null)
            {
                // TotalCount is capped at 20: a response with Total 57 reports 20, and one with
                // Total 8 reports 8.
                return new GridDataProviderResult<T>()
                {
                    Data = Data.Data,
                    TotalCount = Math.Min(20, Data.Total)
                };
            }

            // A null response yields an empty result with default Data and TotalCount.
            return new GridDataProviderResult<T>();
        }

        public static Task<GridDataProviderResult<T>> GetGridDataProvider2<T>(this GoLive.Blazor.Controls.PagedResponse<T> Data)
        {
            if (Data is not null)
            {
                return Task.FromResult(new GridDataProviderResult<T>()
                {
                    Data = Data.Data,
                    TotalCount = Math.Min(20, Data.Total)
                });
            }

            return Task.FromResult(new GridDataProviderResult<T>());
        }

        public static GridDataProviderResult<T> GetGridDataProvider<T>(this IList<T>? Data)
        {
            if (Data is not null)
            {
                // The whole list is returned as Data, with TotalCount capped at 20 as for paged
                // responses.
                return new GridDataProviderResult<T>()
                {
                    Data = Data,
                    TotalCount = Math.Min(20, Data.Count)
                };
            }

            return new GridDataProviderResult<T>();
        }

        public static Task<GridDataProviderResult<T>> GetGridDataProvider2<T>(this IList<T>? Data, GridDataProviderRequest<T> request)
        {
            if (Data is not null)
            {
                // ApplyTo applies the request's sorting and paging to the in-memory list and
                // computes the total itself.
                return Task.FromResult(request.ApplyTo(Data));
            }

            return Task.FromResult(new GridDataProviderResult<T>());
        }

        public static GridDataProviderResult<T> GetGridDataProviderWithPaging<T>(this IList<T>? Data, GridDataProviderRequest<T> request)
        {
            if (Data is not null)
            {
                return request.ApplyTo(Data);
            }

            return new GridDataProviderResult<T>();
        }

        public static Task<GridDataProviderResult<T>> GetGridDataProvider2WithPaging<T>(this IList<T>? Data, GridDataProviderRequest<T> request)
        {
            if (Data is not null)
            {
                return Task.FromResult(request.ApplyTo(Data));
            }

            return Task.FromResult(new GridDataProviderResult<T>());
        }

    }
}
