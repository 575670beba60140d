/*
 * Wraps asynchronous API calls in a fluent builder chain that ends in a proxy invocation returning
 * a Result. Get starts a parameterless query chain and Post starts a chain around a request
 * object. WithOptions and WithCancellationEnabled then refine the chain, and each builder's Call
 * packs the target method, its arguments and a cancellation token into a deferred function.
 * Proxy.Create builds a Proxy<TResponse> through the MvvmCross container, so its services are
 * injected, and Invoke runs it. All builders share one cancellation controller resolved from the
 * container, and a caller's own token is linked with it when cancellation is enabled.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Services;
using MvvmCross.Platform;
using Newtonsoft.Json;

namespace SelvaVan.Core.Utilities
{
	public static partial class Load
	{
		/// <summary>
		/// The returned builder has no options; unless WithOptions is called, Proxy.Create falls
		/// back to the shared ProxyOptions.Default.
		/// </summary>
		public static QueryProxyBuilder Get()
		{
			return new QueryProxyBuilder();
		}

		/// <summary>
		/// The request is stored in the builder and passed as the first argument to the callable
		/// given to Call.
		/// </summary>
		public static ProxyBuilder<TRequest> Post<TRequest>(TRequest request)
			where TRequest : BaseAPIRequest
		{
			return new ProxyBuilder<TRequest>(request);
		}

		/// <summary>
		/// Holds the state common to all builders: the options passed to every proxy and access to
		/// the app-wide cancellation token.
		/// </summary>
		public abstract class BaseProxyBuilder
		{
			private readonly ITaskCancellationController _cancellationController;

			private ProxyOptions _options;

			public BaseProxyBuilder()
			{
				// Resolution happens in the constructor, so ITaskCancellationController must be
				// registered in the Mvx container before any builder is created.
				_cancellationController = Mvx.Resolve<ITaskCancellationController>();
			}

			protected ProxyOptions Options
			{
				get { return _options; }
				set { _options = value; }
			}

			protected CancellationToken GlobalCancellationToken
			{
				// The token is read from the controller on every access rather than cached, so it
				// reflects the controller's current token at that moment.
				get { return _cancellationController.Token; }
			}

			/// <summary>
			/// Returns this typed as the base class; each derived builder hides this method with
			/// new and casts the result back, and the cast succeeds because this is already the
			/// derived instance.
			/// </summary>
			public BaseProxyBuilder WithOptions(ProxyOptions options)
			{
				Options = options;

				return this;
			}

			/// <summary>
			/// The Conditional attribute removes calls to this method unless DEBUG is defined; the
			/// serialized request is cut to at most 500 characters, so a 1200-character JSON string
			/// keeps its first 500.
			/// </summary>
			[System.Diagnostics.Conditional("DEBUG")]
			protected void LogRequest<TRequest>(TRequest request)
				where TRequest : BaseAPIRequest
			{
				var val = JsonConvert.SerializeObject(request);
			var maxChars = val.Length > 500 ? 500 : val.Length;
				var str = val.Substring(0, maxChars);
			}

			/// <summary>
			/// The linked token is cancelled as soon as either the caller's token or the global
			/// token is cancelled.
			/// </summary>
			protected CancellationToken Merge(CancellationToken child, CancellationToken parent)
			{
				var token = CancellationTokenSource.CreateLinkedTokenSource(child, parent);
				return token.Token;
			}
		}

		public class QueryProxyBuilder : BaseProxyBuilder
		{
			public new QueryProxyBuilder WithOptions(ProxyOptions options)
			{
				var result = base.WithOptions(options);

				return result as QueryProxyBuilder;
			}

			/// <summary>
			/// The current Options carry over to the new builder, so options set before this call
			/// are kept; options set afterwards must go through the returned builder.
			/// </summary>
			public CancellableQueryProxyBuilder WithCancellationEnabled(CancellationToken token)
			{
				return new CancellableQueryProxyBuilder(token, Options);
			}

			public Task<Result<TResponse>> Call<TResponse>(Func<CancellationToken, Task<TResponse>> callable)
				where TResponse : BaseAPIResponse
			{
				// GlobalCancellationToken is read inside the lambda, so the token is taken when
				// the proxy runs the function, not when Call is invoked.
				var proxy = Proxy.Create(() => callable(GlobalCancellationToken), Options);

				return proxy.Invoke();
			}

			public Task<Result<TResponse>> Call<T1, TResponse>(Func<T1, CancellationToken, Task<TResponse>> callable, T1 arg1)
				where TResponse : BaseAPIResponse
			{
				var proxy = Proxy.Create(() => callable(arg1, GlobalCancellationToken), Options);

				return proxy.Invoke();
			}

			public Task<Result<TResponse>> Call<T1, T2, TResponse>(
				Func<T1, T2, CancellationToken, Task<TResponse>> callable,
				T1 arg1,
				T2 arg2
			)
				where TResponse : BaseAPIResponse
			{
				var proxy = Proxy.Create(() => callable(arg1, arg2, GlobalCancellationToken), Options);

				return proxy.Invoke();
			}

			public Task<Result<TResponse>> Call<T1, T2, T3, TResponse>(
				Func<T1, T2, T3, CancellationToken, Task<TResponse>> callable,
				T1 arg1,
				T2 arg2,
				T3 arg3
			)
				where TResponse : BaseAPIResponse
			{
				var proxy = Proxy.Create(() => callable(arg1, arg2, arg3, GlobalCancellationToken), Options);

				return proxy.Invoke();
			}
		}

		/// <summary>
		/// Same Call overloads as QueryProxyBuilder, but every call receives a token that also
		/// honours the caller-supplied token.
		/// </summary>
		public class CancellableQueryProxyBuilder : BaseProxyBuilder
		{
			private readonly CancellationToken _token;

			public CancellableQueryProxyBuilder(CancellationToken token, ProxyOptions options = null)
			{
				_token = token;
				Options = options;
			}

			public new CancellableQueryProxyBuilder WithOptions(ProxyOptions options)
			{
				var result = base.WithOptions(options);

				return result as CancellableQueryProxyBuilder;
			}

			public Task<Result<TResponse>> Call<TResponse>(Func<CancellationToken, Task<TResponse>> callable)
				where TResponse : BaseAPIResponse
			{
				// Merge runs each time the proxy executes the function, so every run gets its own
				// linked token built from the current global token.
				var proxy = Proxy.Create(() => callable(Merge(_token, GlobalCancellationToken)), Options);

				return proxy.Invoke();
			}

			public Task<Result<TResponse>> Call<T1, TResponse>(Func<T1, CancellationToken, Task<TResponse>> callable, T1 arg1)
				where TResponse : BaseAPIResponse
			{
				var proxy = Proxy.Create(() => callable(arg1, Merge(_token, GlobalCancellationToken)), Options);

				return proxy.Invoke();
			}

			public Task<Result<TResponse>> Call<T1, T2, TResponse>(
				Func<T1, T2, CancellationToken, Task<TResponse>> callable,
				T1 arg1,
				T2 arg2
			)
				where TResponse : BaseAPIResponse
			{
				var proxy = Proxy.Create(() => callable(arg1, arg2, Merge(_token, GlobalCancellationToken)), Options);

				return proxy.Invoke();
			}

			public Task<Result<TResponse>> Call<T1, T2, T3, TResponse>(
				Func<T1, T2, T3, CancellationToken, Task<TResponse>> callable,
				T1 arg1,
				T2 arg2,
				T3 arg3
			)
				where TResponse : BaseAPIResponse
			{
				var proxy = Proxy.Create(() => callable(arg1, arg2, arg3, Merge(_token, GlobalCancellationToken)), Options);

				return proxy.Invoke();
			}
		}

		/// <summary>
		/// Builder for calls that take a request object; the stored request is always the
		/// callable's first argument.
		/// </summary>
		public class ProxyBuilder<TRequest> : BaseProxyBuilder
			where TRequest : BaseAPIRequest
		{
			private readonly TRequest _request;

			public ProxyBuilder(TRequest request, ProxyOptions options = null)
			{
				_request = request;
				Options = options;
			}

			public new ProxyBuilder<TRequest> WithOptions(ProxyOptions options)
			{
				var result = base.WithOptions(options);

				return result as ProxyBuilder<TRequest>;
			}

			public CancellableProxyBuilder<TRequest> WithCancellationEnabled(CancellationToken token)
			{
				// Request and current Options are passed on, so the cancellable builder continues
				// the same chain.
				return new CancellableProxyBuilder<TRequest>(_request, token, Options);
			}

			public Task<Result<TResponse>> Call<TResponse>(Func<TRequest, CancellationToken, Task<TResponse>> callable)
				where TResponse : BaseAPIResponse
			{
				var proxy = Proxy.Create(() => callable(_request, GlobalCancellationToken), Options);

				return proxy.Invoke();
			}
		}

		/// <summary>
		/// Combines a stored request with a caller token; Call links that token with the global one
		/// before invoking.
		/// </summary>
		public class CancellableProxyBuilder<TRequest> : BaseProxyBuilder
			where TRequest : BaseAPIRequest
		{
			private readonly TRequest _request;
			private readonly CancellationToken _token;

			public CancellableProxyBuilder(
				TRequest request,
				CancellationToken token,
				ProxyOptions options = null
			)
			{
				_request = request;
				_token = token;
				Options = options;
			}

			public new CancellableProxyBuilder<TRequest> WithOptions(ProxyOptions options)
			{
				var result = base.WithOptions(options);

				return result as CancellableProxyBuilder<TRequest>;
			}

			public Task<Result<TResponse>> Call<TResponse>(Func<TRequest, CancellationToken, Task<TResponse>> callable)
				where TResponse : BaseAPIResponse
			{
				var proxy = Proxy.Create(() => callable(_request, Merge(_token, GlobalCancellationToken)), Options);

				return proxy.Invoke();
			}
		}

		/// <summary>
		/// Per-call settings for the proxy: whether alerts are shown to the user and an optional
		/// loadable object.
		/// </summary>
		public sealed class ProxyOptions
		{
			/// <summary>
			/// Lazy uses the parameterless constructor, so the single shared default has user
			/// alerts enabled and no loadable.
			/// </summary>
			static Lazy<ProxyOptions> _defaultOptions = new Lazy<ProxyOptions>();
			private bool _userAlertEnabled;
			private WeakReference<ILoadable> _loadable;

			public ProxyOptions()
			{
				_userAlertEnabled = true;
			}

			public ProxyOptions(bool userAlertEnabled, ILoadable loadable)
			{
				_userAlertEnabled = true;
				UserAlertEnabled = userAlertEnabled;
				LoadablePropertyDelegate = loadable;
			}

			public bool UserAlertEnabled
			{
				get { return _userAlertEnabled; }
				private set { _userAlertEnabled = value; }
			}

			/// <summary>
			/// Held through a WeakReference so the options do not keep the loadable alive; the
			/// getter returns null if no loadable was ever set, otherwise whatever Get yields from
			/// the weak reference.
			/// </summary>
			public ILoadable LoadablePropertyDelegate
			{
				get
				{
					var weak = _loadable;
					if (weak == null)
					{
						return null;
					}

					return weak.Get();
				}
				set { _loadable = new WeakReference<ILoadable>(value); }
			}

			public static ProxyOptions Default
			{
				get { return _defaultOptions.Value; }
			}

			public static ProxyOptions DisabledUserAlert
			{
				// A fresh instance is built on every access; the object initializer may use the
				// private setter because it runs inside the class.
				get { return new ProxyOptions {UserAlertEnabled = false}; }
			}

			public static ProxyOptions EnabledLoadableProperty(ILoadable loadable)
			{
				return new ProxyOptions {LoadablePropertyDelegate = loadable};
			}
		}

		private class Proxy
		{
			public static Proxy<TResponse> Create<TResponse>(Func<Task<TResponse>> function, ProxyOptions options)
				where TResponse : BaseAPIResponse
			{
				// IocConstruct creates the proxy with its constructor services resolved from the
				// Mvx container, and Function and Options are then set on it.
				var proxy = Mvx.IocConstruct<Proxy<TResponse>>();
				proxy.Function = function;
				// A null options argument becomes the shared default instance, so a proxy always
				// gets an options object.
				proxy.Options = options ?? ProxyOptions.Default;
				return proxy;
			}


			/// <summary>
			/// Looked up once, when the Proxy type is first initialised.
			/// </summary>
			public static readonly string AcceptLanguageRequestHeader =
				StringServices.LocalizedString("AcceptLanguageRequestHeader");
		}

		private sealed partial class Proxy<TResponse>
			where TResponse : BaseAPIResponse
		{
			private readonly INetworkService _networkService;
			private readonly ISecureMessagesRepository _repo;
			private readonly ISystemMaintenanceService _systemMaintenanceService;
			private readonly IAlertService _alertService;
			private readonly ITimeoutService _timeoutService;
			private Func<Task<TResponse>> _function;
			private ProxyOptions _options;

			public Proxy(
				INetworkService net,
				ISecureMessagesRepository repo,
				ISystemMaintenanceService smService,
				IAlertService alertService,
				ITimeoutService timeoutService
			)
			{
				_networkService = net;
				_repo = repo;
				_systemMaintenanceService = smService;
				_alertService = alertService;
				_timeoutService = timeoutService;
			}

			public Func<Task<TResponse>> Function
			{
				get { return _function; }
				set { _function = value; }
			}

			public ProxyOptions Options
			{
				get { return _options; }
				set { _options = value; }
			}
		}

		/// <summary>
		/// A null response or a null Messages list yields the localized UnknownError text;
		/// otherwise the error-type messages are joined with newlines, so errors "A" and "B" give
		/// "A\nB".
		/// </summary>
		static string GetResponseErrorMessage<TResponse>(this TResponse response)
			where TResponse : BaseAPIResponse
		{
			if (response == null)
			{
				return StringServices.LocalizedString("UnknownError");
			}
			if (response.Messages == null)
			{
				return StringServices.LocalizedString("UnknownError");
			}

			// DefaultIfEmpty turns an empty sequence into a single null, so Aggregate returns null
			// instead of throwing, and the null check below substitutes UnknownError.
			var messages = response.Messages.Where(h => h.Type == MessageType.Error)
				.Select(t => t.Message).DefaultIfEmpty();

			var message = messages?.Aggregate((a, b) => a + "\n" + b);

			if (message == null)
			{
				message = StringServices.LocalizedString("UnknownError");
			}

			return message;
		}

		static Result<TResponse> AddMessageError<TResponse>(this TResponse x)
			where TResponse : BaseAPIResponse
		{
			// A null, error or invalid response is paired with an error message; because
			// GetResponseErrorMessage is an extension method, calling it on a null x still works
			// and returns UnknownError.
			if (x == null || x.IsError || !x.IsValid)
			{
				var getMsg = x.GetResponseErrorMessage();
				return Result.From(x, getMsg);
			}

			return Result.From(x);
		}

		/// <summary>
		/// Compiled in only under DEBUG; exceptions that are not AggregateException are ignored,
		/// and Flatten unwraps nested aggregates into one list of inner exceptions.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG")]
		static void LogAggregateException(Exception exception, string d = null)
		{
			if (!(exception is AggregateException))
			{
				return;
			}

			var innerExceptions = (exception as AggregateException).Flatten().InnerExceptions;
			var exceptionList = innerExceptions.ToList();
			var count = exceptionList.Count;
			for (var i = 0; i < count; i++)
			{
				var innerException = exceptionList[i];
			}
		}

		/// <summary>
		/// Both messages are localized once, when the Load class is first initialised.
		/// </summary>
		public static readonly string DefaultMemoPostModeMessage = StringServices.LocalizedString("MporDeviceMessage");
		public static readonly string DefaultInvalidRequestMessage = StringServices.LocalizedString("DefaultInvalidRequestMessage");
	}
}
