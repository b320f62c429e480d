// Stand-in for Havit.Blazor.Components.Web.Bootstrap (not served by NuGet here).
using Microsoft.AspNetCore.Components;

namespace Havit.Blazor.Components.Web.Bootstrap;

/// <summary>The outcome of a <see cref="HxDialogBase{TResult}"/>.</summary>
public class DialogResult<TValue>
{
    public bool Successful { get; init; }
    public TValue? Value { get; init; }
}

/// <summary>
/// Base of a dialog whose markup holds an <see cref="HxModal"/> referenced as <see cref="modal"/>.
/// <see cref="ShowAsync"/> shows it and completes when it is hidden.
/// </summary>
public abstract class HxDialogBase<TResult> : ComponentBase
{
    private TaskCompletionSource<DialogResult<TResult>>? completion;

    protected HxModal modal = default!;

    /// <summary>Shows the dialog; completes when it is hidden, successful only through <see cref="HideAsync(TResult)"/>.</summary>
    public async Task<DialogResult<TResult>> ShowAsync()
    {
        completion = new TaskCompletionSource<DialogResult<TResult>>();
        var current = completion;
        modal.ClosedByDialog = () => current.TrySetResult(new DialogResult<TResult> { Successful = false });
        await modal.ShowAsync();
        return await current.Task;
    }

    /// <summary>Hides the dialog with a successful result holding <paramref name="value"/>.</summary>
    protected async Task HideAsync(TResult value)
    {
        completion?.TrySetResult(new DialogResult<TResult> { Successful = true, Value = value });
        await modal.HideAsync();
    }

    /// <summary>Hides the dialog with an unsuccessful result.</summary>
    protected Task HideAsCancelledAsync() => modal.HideAsync();
}
