/*
 * Carries one HTTP call's outcome: a success flag, the status code and the raw reply text, plus
 * typed data in the generic class.
 */
namespace telmeRex.API.Shared.Models;

public interface IApiResult
{
    bool IsSuccess { get; }
    int Code { get; }
    string Message { get; }
}

public class ApiResultWrapper<T> : IApiResult
{
    public bool IsSuccess { get; set; }
    public int Code { get; set; }
    public string Message { get; set; }
    public T Data { get; set; }
}
