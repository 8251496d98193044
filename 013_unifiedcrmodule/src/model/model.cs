using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using dralaria.primitives.dto.meta;

namespace unifiedcr.module.model
{
    /// <summary>
    ///     Available readers modules
    /// </summary>
    /// <param name="ReaderList"> Readers list </param>
    public record Readers(IReadOnlyCollection<ReaderResponse> ReaderList);

    /// <summary>
    ///     Default defer action
    /// </summary>
    /// <param name="DeferAction"> Action to execute </param>
    internal record struct Defer(Action DeferAction) : IDisposable
    {
        /// <summary>
        ///     Executes defer action
        /// </summary>
        public readonly void Dispose()
        {
            // Runs on every Dispose, including when a using block exits through an exception; a
            // Defer built with a null action throws here.
            DeferAction.Invoke();
        }
    }

    /// <summary>
    ///     Reader names with available configurations
    /// </summary>
    /// <param name="Name">        Section name <code>Name</code> </param>
    /// <param name="Driver">      Reader </param>
    /// <param name="Actions">     Reader Action's </param>
    /// <param name="Properties">  Presentation content properties</param>
    public record struct ReaderResponse(string Name, string Driver, Reaction[] Actions, Param[] Properties);

    /// <summary>
    ///     Request to the <see cref="IReader"/>
    /// </summary>
    /// <param name="Driver">        The name of the <see cref="IReader"/> </param>
    /// <param name="Action">        Active <see cref="Reaction"/></param>
    /// <param name="Properties">    Presentation content properties</param>
    public record struct ReaderRequest(string Driver, Reaction Action, Param[] Properties);

    /// <summary>
    ///     Request to the <see cref="IReader"/>
    /// </summary>
    /// <param name="Uid">        Unique addressable id  </param>
    /// <param name="Request">    Specific driver request</param>
    public record struct SaveReaderRequest(string Uid, ReaderRequest Request);
    
    /// <summary>
    /// Result Model object
    /// </summary>
    /// <param name="Error">         Error description</param>
    /// <param name="ResultData">    Any object</param>
    /// <typeparam name="T">         Type of data</typeparam>
    public record Result<T>(string Error, T ResultData);
    
    /// <summary>
    ///     Awaits a task into <see cref="ValueTask{Task}"/> and set Result into <see cref="Result"/>
    /// </summary>
    public static class ResultExt
    {
        
        /// <summary>
        /// Get task execution <see cref="Void"/> result 
        /// </summary>
        /// <param name="task">     Task</param>
        /// <param name="context">  Http context </param>
        /// <returns>               Task execution result</returns>
        public static async ValueTask<object> GetResult(this Task task, Microsoft.AspNetCore.Http.HttpContext context)
        {
            // Failures become an error result with status 500 instead of propagating, so the
            // caller always gets an object to serialize.
            try
            {
                await task;
                // Success carries no data; the empty Result marks completion only.
                return new Result();
            }
            catch (Exception e)
            {
                // The status is set before the body is written; the exception message becomes the
                // only error text returned to the client.
                context.Response.StatusCode = 500;
                return new ErrorResult<string>(e.Message);
            }
        }

        /// <summary>
        /// Get task execution <see cref="Void"/> result
        /// </summary>
        /// <param name="task">     <see cref="ValueTask"/></param>
        /// <param name="context">  Http context</param>
        /// <returns>               Task execution result</returns>
        public static async ValueTask<object> GetResult(this ValueTask task,Microsoft.AspNetCore.Http.HttpContext context)
        {
            // Same contract as the Task overload; a ValueTask may be awaited only once, so the
            // caller must not reuse it after this call.
            try
            {
                await task;
                return new Result();
            }
            catch (Exception e)
            {
                context.Response.StatusCode = 500;
                return new ErrorResult<string>(e.Message);
            }
        }
        
        /// <summary>
        /// Get executions task result
        /// </summary>
        /// <param name="task">     <see cref="ValueTask"/> with result</param>
        /// <param name="context">  Http context</param>
        /// <typeparam name="T">    Execution result type</typeparam>
        /// <returns> Execution result</returns>
        /// <exception cref="ArgumentException"> When task result is null</exception>
        public static async ValueTask<object> GetResult<T>(this ValueTask<T> task,Microsoft.AspNetCore.Http.HttpContext context)
        {
            // A null result is turned into an exception so that it takes the same 500 path as a
            // failed task rather than returning null.
            try
            {
                // The message text, trailing spaces included, is what the client receives as the
                // error.
                return await task ?? throw new ArgumentException("Result is null   ");
            }
            catch (Exception e)
            {
                context.Response.StatusCode = 500;
                return new ErrorResult<string>(e.Message);
            }
        }
        
        /// <summary>
        /// Get executions task result
        /// </summary>
        ///  <param name="task">     <see cref="ValueTask"/> with result</param>
        /// <param name="context">  Http context</param>
        /// <typeparam name="T">    Execution result type</typeparam>
        /// <returns> Execution result</returns>
        /// <exception cref="ArgumentException"> When task result is null</exception>
        public static async ValueTask<object> GetResult<T>(this Task<T> task,Microsoft.AspNetCore.Http.HttpContext context)
        {
            // Mirrors the ValueTask overload for Task results, with the same null handling and
            // status code.
            try
            {
                return await task ?? throw new ArgumentException("Result is null   ");
            }
            catch (Exception e)
            {
                context.Response.StatusCode = 500;
                return new ErrorResult<string>(e.Message);
            }
        }
    }
}
