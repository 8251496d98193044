namespace Elrevex {
    public partial class Client {
        /// <summary>
        /// This searches cardholders with optional filters and paging. Every null argument is
        /// omitted from the query, and version is required. It returns the page on 200, and throws
        /// ElrevexOnGuard carrying a NewQueuedTask on 202 or an Error on any other status.
        /// </summary>
        public async global::System.Threading.Tasks.Task<PagedInstances> GetCardholderSearchAsync(bool? auto_load_badge, bool? auto_load_multimedia_object, bool? auto_load_access_level, bool? auto_load_reader, bool? auto_load_timezone, bool? auto_load_timezone_interval, string cardholder_filter, string badge_filter, bool? has_badges, bool? has_photo, bool? has_signature, bool? has_any_directory_account, string access_level_filter, string access_level_list, Access_level_search_type? access_level_search_type, string reader_filter, string reader_name_list, Reader_name_list_search_type? reader_name_list_search_type, string timezone_name_list, Timezone_name_list_search_type? timezone_name_list_search_type, int? page_number, int? page_size, string order_by, string version, bool? queue, global::System.Threading.CancellationToken cancellationToken)
        {
            // Version is the only required argument. It is checked before anything is built or
            // sent, so a missing value fails fast with ArgumentNullException and no network call
            // is made.
            if (version == null)
                throw new global::System.ArgumentNullException("version");

            var urlBuilder_ = new global::System.Text.StringBuilder();
            urlBuilder_.Append((BaseUrl != null ? BaseUrl.TrimEnd('/') : "")).Append("/cardholders?");
            if (auto_load_badge != null) {
                // Each optional flag is added only when it has a value. A null leaves the
                // parameter out entirely, so the server applies its own default instead of
                // receiving "false". Formatting uses the invariant culture so the text does not
                // change with the machine's regional settings.
                urlBuilder_.Append(global::System.Uri.EscapeDataString("auto_load_badge") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(auto_load_badge, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (auto_load_multimedia_object != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("auto_load_multimedia_object") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(auto_load_multimedia_object, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (auto_load_access_level != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("auto_load_access_level") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(auto_load_access_level, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (auto_load_reader != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("auto_load_reader") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(auto_load_reader, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (auto_load_timezone != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("auto_load_timezone") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(auto_load_timezone, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (auto_load_timezone_interval != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("auto_load_timezone_interval") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(auto_load_timezone_interval, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (cardholder_filter != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("cardholder_filter") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(cardholder_filter, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (badge_filter != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("badge_filter") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(badge_filter, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (has_badges != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("has_badges") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(has_badges, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (has_photo != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("has_photo") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(has_photo, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (has_signature != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("has_signature") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(has_signature, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (has_any_directory_account != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("has_any_directory_account") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(has_any_directory_account, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (access_level_filter != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("access_level_filter") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(access_level_filter, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (access_level_list != null) {
                // EscapeDataString turns the ';' separators of the list into %3B, so the whole
                // list stays one parameter value. For example "A;B" is sent as "A%3BB".
                urlBuilder_.Append(global::System.Uri.EscapeDataString("access_level_list") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(access_level_list, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (access_level_search_type != null) {
                // The enum value is converted to text by ConvertToString and escaped. A null
                // leaves the search type to the server's default.
                urlBuilder_.Append(global::System.Uri.EscapeDataString("access_level_search_type") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(access_level_search_type, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (reader_filter != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("reader_filter") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(reader_filter, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (reader_name_list != null) {
                // The reader list is escaped as one value; its ';' separators become %3B and
                // spaces become %20.
                urlBuilder_.Append(global::System.Uri.EscapeDataString("reader_name_list") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(reader_name_list, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (reader_name_list_search_type != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("reader_name_list_search_type") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(reader_name_list_search_type, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (timezone_name_list != null) {
                // The timezone names are escaped as a single value, the same way as the other
                // ';'-delimited lists.
                urlBuilder_.Append(global::System.Uri.EscapeDataString("timezone_name_list") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(timezone_name_list, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (timezone_name_list_search_type != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("timezone_name_list_search_type") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(timezone_name_list_search_type, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (page_number != null) {
                // page_number and page_size are sent only when set. Numbers are formatted with the
                // invariant culture, so 1000 never picks up a group separator such as "1,000".
                urlBuilder_.Append(global::System.Uri.EscapeDataString("page_number") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(page_number, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (page_size != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("page_size") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(page_size, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (order_by != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("order_by") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(order_by, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            // The version pair is written unconditionally, between order_by and queue. Because of
            // this the query string always ends with at least one pair, which the
            // trailing-character trim below relies on.
            urlBuilder_.Append(global::System.Uri.EscapeDataString("version") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(version, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            if (queue != null) {
                // Queue is appended after version when set. With true, the server may answer 202,
                // which this method turns into an exception.
                urlBuilder_.Append(global::System.Uri.EscapeDataString("queue") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(queue, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            // This removes exactly one trailing character. The version pair is always appended and
            // every pair ends with '&', so the character removed is always the last '&' and never
            // the '?'. For example, "/cardholders?page_size=10&version=1.6&" becomes
            // "/cardholders?page_size=10&version=1.6". If version ever becomes optional and no
            // other parameter is set, this line would instead strip the '?'.
            urlBuilder_.Length--;

            // This is the shared client held by the instance. It is used but not disposed here, so
            // it outlives this call and serves the other requests.
            var client_ = _httpClient;
            try {
                using (var request_ = new global::System.Net.Http.HttpRequestMessage()) {
                    request_.Method = new global::System.Net.Http.HttpMethod("GET");
                    // Only JSON is requested, which matches the JSON readers used for the 200, 202
                    // and error bodies below.
                    request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute is needed because a null BaseUrl produces a relative
                    // path. The strict Absolute kind would throw here before any request is sent.
                    request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);

                    // This hook runs after the URL and Accept header are set and before sending.
                    // Anything it changes on the request, such as headers or the URI, is what goes
                    // on the wire.
                    PrepareRequest(client_, request_, url_);
                    // ResponseHeadersRead makes this await finish once the headers arrive, with
                    // the body still unread on the connection. The response must therefore stay
                    // undisposed until ReadObjectResponseAsync has consumed it, which is why
                    // disposal sits in the inner finally and not earlier.
                    var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    try {
                        // Response headers and content headers are kept in separate collections by
                        // HttpClient. They are merged here so the exception or the reader sees one
                        // dictionary; a key present in both ends up with the content-header value.
                        var headers_ = global::System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        // Content can be null on some responses, so the merge is skipped then and
                        // only the message headers are passed on.
                        if (response_.Content != null && response_.Content.Headers != null) {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        var status_ = ((int)response_.StatusCode).ToString();
                        // The status is compared as decimal text, so only an exact 200 returns a
                        // result. Any other success code, such as 201 or 204, falls through to the
                        // error branch and is thrown as an Error.
                        if (status_ == "200") {
                            var objectResponse_ = await ReadObjectResponseAsync<PagedInstances>(response_, headers_).ConfigureAwait(false);
                            // The parsed body is returned as it is. What comes back for an empty
                            // or unparsable 200 body depends on ReadObjectResponseAsync.
                            return objectResponse_.Object;
                        } else
                        if (status_ == "202") {
                            var objectResponse_ = await ReadObjectResponseAsync<NewQueuedTask>(response_, headers_).ConfigureAwait(false);
                            // The status, raw text and merged headers travel with the queued task,
                            // so the caller can read the task details from the exception.
                            throw new ElrevexOnGuard<NewQueuedTask>("Queued task", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null);
                        } else
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<Error>(response_, headers_).ConfigureAwait(false);
                            throw new ElrevexOnGuard<Error>("Error", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null);
                        }
                    } finally {
                        // The response is disposed on every exit: the normal return, and both
                        // thrown exceptions. This releases the connection that was left open by
                        // the headers-only read.
                        if (response_ != null)
                            response_.Dispose();
                    }
                }
            } finally {
            }
        }

        /// <summary>
        /// Returns the Visitor Search
        /// </summary>
        /// <param name="auto_load_badge">Auto load Badge data </param>
        /// <param name="auto_load_multimedia_object">Auto load MultimediaObject data </param>
        /// <param name="auto_load_access_level">Auto load AccessLevel data </param>
        /// <param name="auto_load_reader">Auto load Reader data </param>
        /// <param name="auto_load_timezone">Auto load TimeZone data </param>
        /// <param name="auto_load_timezone_interval">Auto load TimeZone Interval data </param>
        /// <param name="visitor_filter">String to search visitor object.</param>
        /// <param name="badge_filter">String to search badge object(s) associated with this cardholder. Search is performed AFTER visitor_filter search.</param>
        /// <param name="has_badges">Should only look at visitors that have badges. Defaults to false but returns OK if true.</param>
        /// <param name="has_photo">Should only search badges that have photos. Defaults to false but returns OK if true.</param>
        /// <param name="has_signature">Should only search visitors that have signature. Defaults to false but returns OK if true.</param>
        /// <param name="has_any_directory_account">Should only search visitors that have directory accounts. Defaults to false but returns OK if true.</param>
        /// <param name="access_level_filter">Do an access level search, this takes precedence over the AccessLevelList (e.g. UsernameAccessCode Count=1)</param>
        /// <param name="access_level_list">The list of access level to search (';' Delimited list: DirUsername )</param>
        /// <param name="access_level_search_type">Should it be 'any' or, 'all' or, 'none' of the access levels.</param>
        /// <param name="reader_filter">If reader filter is specified, search only visitors that have this in thier ReaderName_List (AccessControlDevice__Name)</param>
        /// <param name="reader_name_list">The list of reader names to search for (';' Delimited list: DirUsername )</param>
        /// <param name="reader_name_list_search_type">Specifies if visitor shold have 'all' or, 'any' or, 'none' of the specified readers.</param>
        /// <param name="timezone_name_list">The list of timezone names to search for (';' Delimited list: DirUsername )</param>
        /// <param name="timezone_name_list_search_type">Specifies if visitor shold have 'all' or, 'any' or, 'none' of the specified timezones.</param>
        /// <param name="page_number" example="3">A 1 or greater representing the page number being requested. Defaults to page 1 if not specified.</param>
        /// <param name="page_size" example="10">Maximum number of results that will be returned. If not supplied, defaults to 20.</param>
        /// <param name="order_by" example="LastName">A property name for the main item in the response.  NOTE: this sorts the instance list before the peripheral fields have been added (i.e. cardholders don’t have peripheral objects yet). </param>
        /// <param name="version" example="1.6">Specify version of REST API (i.e. 1.1, 1.2)</param>
        /// <param name="queue" example="true">If specified the task will be queued for execution and the request will immediately return HTTP 202.</param>
        /// <returns>A collection of instances (multimedia objects are only returned if a filter is present)</returns>
        /// <exception cref="Elrevex.ElrevexOnGuard">The request to the remote endpoint returned an error (often a validation error or failed business rule)</exception>
        public global::System.Threading.Tasks.Task<PagedInstances> GetVisitorSearchAsync(bool? auto_load_badge, bool? auto_load_multimedia_object, bool? auto_load_access_level, bool? auto_load_reader, bool? auto_load_timezone, bool? auto_load_timezone_interval, string visitor_filter, string badge_filter, bool? has_badges, bool? has_photo, bool? has_signature, bool? has_any_directory_account, string access_level_filter, string access_level_list, Access_level_search_type2? access_level_search_type, string reader_filter, string reader_name_list, Reader_name_list_search_type2? reader_name_list_search_type, string timezone_name_list, Timezone_name_list_search_type2? timezone_name_list_search_type, int? page_number, int? page_size, string order_by, string version, bool? queue)
        {
            // This overload passes CancellationToken.None, so the request cannot be cancelled from
            // here. Use the overload that takes a token when the caller needs to abort.
            return GetVisitorSearchAsync(auto_load_badge, auto_load_multimedia_object, auto_load_access_level, auto_load_reader, auto_load_timezone, auto_load_timezone_interval, visitor_filter, badge_filter, has_badges, has_photo, has_signature, has_any_directory_account, access_level_filter, access_level_list, access_level_search_type, reader_filter, reader_name_list, reader_name_list_search_type, timezone_name_list, timezone_name_list_search_type, page_number, page_size, order_by, version, queue, global::System.Threading.CancellationToken.None);
        }
        
        /// <summary>
        /// Returns the Visitor Search
        /// </summary>
        /// <param name="auto_load_badge">Auto load Badge data </param>
        /// <param name="auto_load_multimedia_object">Auto load MultimediaObject data </param>
        /// <param name="auto_load_access_level">Auto load AccessLevel data </param>
        /// <param name="auto_load_reader">Auto load Reader data </param>
        /// <param name="auto_load_timezone">Auto load TimeZone data </param>
        /// <param name="auto_load_timezone_interval">Auto load TimeZone Interval data </param>
        /// <param name="visitor_filter">String to search visitor object.</param>
        /// <param name="badge_filter">String to search badge object(s) associated with this cardholder. Search is performed AFTER visitor_filter search.</param>
        /// <param name="has_badges">Should only look at visitors that have badges. Defaults to false but returns OK if true.</param>
        /// <param name="has_photo">Should only search badges that have photos. Defaults to false but returns OK if true.</param>
        /// <param name="has_signature">Should only search visitors that have signature. Defaults to false but returns OK if true.</param>
        /// <param name="has_any_directory_account">Should only search visitors that have directory accounts. Defaults to false but returns OK if true.</param>
        /// <param name="access_level_filter">Do an access level search, this takes precedence over the AccessLevelList (e.g. UsernameAccessCode Count=1)</param>
        /// <param name="access_level_list">The list of access level to search (';' Delimited list: DirUsername )</param>
        /// <param name="access_level_search_type">Should it be 'any' or, 'all' or, 'none' of the access levels.</param>
        /// <param name="reader_filter">If reader filter is specified, search only visitors that have this in thier ReaderName_List (AccessControlDevice__Name)</param>
        /// <param name="reader_name_list">The list of reader names to search for (';' Delimited list: DirUsername )</param>
        /// <param name="reader_name_list_search_type">Specifies if visitor shold have 'all' or, 'any' or, 'none' of the specified readers.</param>
        /// <param name="timezone_name_list">The list of timezone names to search for (';' Delimited list: DirUsername )</param>
        /// <param name="timezone_name_list_search_type">Specifies if visitor shold have 'all' or, 'any' or, 'none' of the specified timezones.</param>
        /// <param name="page_number" example="3">A 1 or greater representing the page number being requested. Defaults to page 1 if not specified.</param>
        /// <param name="page_size" example="10">Maximum number of results that will be returned. If not supplied, defaults to 20.</param>
        /// <param name="order_by" example="LastName">A property name for the main item in the response.  NOTE: this sorts the instance list before the peripheral fields have been added (i.e. cardholders don’t have peripheral objects yet). </param>
        /// <param name="version" example="1.6">Specify version of REST API (i.e. 1.1, 1.2)</param>
        /// <param name="queue" example="true">If specified the task will be queued for execution and the request will immediately return HTTP 202.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>A collection of instances (multimedia objects are only returned if a filter is present)</returns>
        /// <exception cref="Elrevex.ElrevexOnGuard">The request to the remote endpoint returned an error (often a validation error or failed business rule)</exception>
        public async global::System.Threading.Tasks.Task<PagedInstances> GetVisitorSearchAsync(bool? auto_load_badge, bool? auto_load_multimedia_object, bool? auto_load_access_level, bool? auto_load_reader, bool? auto_load_timezone, bool? auto_load_timezone_interval, string visitor_filter, string badge_filter, bool? has_badges, bool? has_photo, bool? has_signature, bool? has_any_directory_account, string access_level_filter, string access_level_list, Access_level_search_type2? access_level_search_type, string reader_filter, string reader_name_list, Reader_name_list_search_type2? reader_name_list_search_type, string timezone_name_list, Timezone_name_list_search_type2? timezone_name_list_search_type, int? page_number, int? page_size, string order_by, string version, bool? queue, global::System.Threading.CancellationToken cancellationToken)
        {
            // A null version throws before the URL is built. All other parameters may be null and
            // are then left out of the query.
            if (version == null)
                throw new global::System.ArgumentNullException("version");

            var urlBuilder_ = new global::System.Text.StringBuilder();
            // Trailing slashes on BaseUrl are removed so "base/" plus "/visitors?" does not become
            // "base//visitors?". A null BaseUrl gives a relative path that HttpClient resolves
            // against its BaseAddress.
            urlBuilder_.Append((BaseUrl != null ? BaseUrl.TrimEnd('/') : "")).Append("/visitors?");
            if (auto_load_badge != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("auto_load_badge") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(auto_load_badge, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (auto_load_multimedia_object != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("auto_load_multimedia_object") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(auto_load_multimedia_object, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (auto_load_access_level != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("auto_load_access_level") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(auto_load_access_level, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (auto_load_reader != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("auto_load_reader") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(auto_load_reader, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (auto_load_timezone != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("auto_load_timezone") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(auto_load_timezone, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (auto_load_timezone_interval != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("auto_load_timezone_interval") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(auto_load_timezone_interval, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (visitor_filter != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("visitor_filter") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(visitor_filter, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (badge_filter != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("badge_filter") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(badge_filter, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (has_badges != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("has_badges") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(has_badges, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (has_photo != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("has_photo") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(has_photo, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (has_signature != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("has_signature") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(has_signature, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (has_any_directory_account != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("has_any_directory_account") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(has_any_directory_account, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (access_level_filter != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("access_level_filter") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(access_level_filter, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (access_level_list != null) {
                // The ';'-delimited access level list is escaped as one value, with each ';'
                // becoming %3B.
                urlBuilder_.Append(global::System.Uri.EscapeDataString("access_level_list") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(access_level_list, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (access_level_search_type != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("access_level_search_type") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(access_level_search_type, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (reader_filter != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("reader_filter") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(reader_filter, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (reader_name_list != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("reader_name_list") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(reader_name_list, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (reader_name_list_search_type != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("reader_name_list_search_type") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(reader_name_list_search_type, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (timezone_name_list != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("timezone_name_list") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(timezone_name_list, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (timezone_name_list_search_type != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("timezone_name_list_search_type") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(timezone_name_list_search_type, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (page_number != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("page_number") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(page_number, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (page_size != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("page_size") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(page_size, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (order_by != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("order_by") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(order_by, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            // The version pair is always appended; this is what guarantees the trailing '&' that
            // is removed below.
            urlBuilder_.Append(global::System.Uri.EscapeDataString("version") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(version, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            if (queue != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("queue") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(queue, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            // This drops the single trailing '&' left by the last appended pair. The version pair
            // is always present, so the string never ends at the bare '?'. For example,
            // "/visitors?version=1.6&queue=true&" becomes "/visitors?version=1.6&queue=true".
            urlBuilder_.Length--;

            var client_ = _httpClient;
            try {
                using (var request_ = new global::System.Net.Http.HttpRequestMessage()) {
                    request_.Method = new global::System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                    var url_ = urlBuilder_.ToString();
                    // This accepts both absolute URLs and the relative path produced when BaseUrl
                    // is null.
                    request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);

                    // PrepareRequest sees the finished request and its URL text, and may alter the
                    // request before it is sent.
                    PrepareRequest(client_, request_, url_);
                    // The await completes after the headers only, so the body is read later by
                    // ReadObjectResponseAsync. The response is disposed only in the finally below,
                    // after that read, so the connection is released on every path, including the
                    // thrown ones.
                    var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    try {
                        // This merges message headers with content headers (such as Content-Type)
                        // into one map. Content headers overwrite message headers that share a
                        // name.
                        var headers_ = global::System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null) {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        var status_ = ((int)response_.StatusCode).ToString();
                        // Only the literal "200" counts as success. Other 2xx codes are treated as
                        // errors by the final branch.
                        if (status_ == "200") {
                            var objectResponse_ = await ReadObjectResponseAsync<PagedInstances>(response_, headers_).ConfigureAwait(false);
                            return objectResponse_.Object;
                        } else
                        if (status_ == "202") {
                            var objectResponse_ = await ReadObjectResponseAsync<NewQueuedTask>(response_, headers_).ConfigureAwait(false);
                            throw new ElrevexOnGuard<NewQueuedTask>("Queued task", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null);
                        } else
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<Error>(response_, headers_).ConfigureAwait(false);
                            throw new ElrevexOnGuard<Error>("Error", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null);
                        }
                    } finally {
                        // Disposal runs after the body has been read on every path, so no thrown
                        // exception leaves the connection held.
                        if (response_ != null)
                            response_.Dispose();
                    }
                }
            } finally {
            }
        }

        /// <summary>
        /// Retieves the logged events matching the filter criteriabased on the identified object.
        /// </summary>
        /// <param name="filter" example="EventType=32">Logical expression used to filter results.</param>
        /// <param name="page_number" example="3">A 1 or greater representing the page number being requested. Defaults to page 1 if not specified.</param>
        /// <param name="page_size" example="10">Maximum number of results that will be returned. If not supplied, defaults to 20.</param>
        /// <param name="order_by" example="LastName">A property name for the main item in the response.  NOTE: this sorts the instance list before the peripheral fields have been added (i.e. cardholders don’t have peripheral objects yet). </param>
        /// <param name="version" example="1.6">Specify version of REST API (i.e. 1.1, 1.2)</param>
        /// <param name="queue" example="true">If specified the task will be queued for execution and the request will immediately return HTTP 202.</param>
        /// <returns>A collection of logged events</returns>
        /// <exception cref="Elrevex.ElrevexOnGuard">The request to the remote endpoint returned an error (often a validation error or failed business rule)</exception>
        public global::System.Threading.Tasks.Task<GetLoggedEvents> GetLoggedEventsAsync(string filter, int? page_number, int? page_size, string order_by, string version, bool? queue)
        {
            // The call is non-cancellable because it forwards CancellationToken.None. Argument
            // checks and all status handling happen in the token overload.
            return GetLoggedEventsAsync(filter, page_number, page_size, order_by, version, queue, global::System.Threading.CancellationToken.None);
        }
        
        /// <summary>
        /// Retieves the logged events matching the filter criteriabased on the identified object.
        /// </summary>
        /// <param name="filter" example="EventType=32">Logical expression used to filter results.</param>
        /// <param name="page_number" example="3">A 1 or greater representing the page number being requested. Defaults to page 1 if not specified.</param>
        /// <param name="page_size" example="10">Maximum number of results that will be returned. If not supplied, defaults to 20.</param>
        /// <param name="order_by" example="LastName">A property name for the main item in the response.  NOTE: this sorts the instance list before the peripheral fields have been added (i.e. cardholders don’t have peripheral objects yet). </param>
        /// <param name="version" example="1.6">Specify version of REST API (i.e. 1.1, 1.2)</param>
        /// <param name="queue" example="true">If specified the task will be queued for execution and the request will immediately return HTTP 202.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>A collection of logged events</returns>
        /// <exception cref="Elrevex.ElrevexOnGuard">The request to the remote endpoint returned an error (often a validation error or failed business rule)</exception>
        public async global::System.Threading.Tasks.Task<GetLoggedEvents> GetLoggedEventsAsync(string filter, int? page_number, int? page_size, string order_by, string version, bool? queue, global::System.Threading.CancellationToken cancellationToken)
        {
            // Filter is mandatory for logged events and is rejected when null, before any request
            // is sent. An empty string passes this check and is sent as "filter=".
            if (filter == null)
                throw new global::System.ArgumentNullException("filter");

            // Version is the second required value. It is checked after filter, so when both are
            // null the exception names filter.
            if (version == null)
                throw new global::System.ArgumentNullException("version");

            var urlBuilder_ = new global::System.Text.StringBuilder();
            urlBuilder_.Append((BaseUrl != null ? BaseUrl.TrimEnd('/') : "")).Append("/logged_events?");
            // The filter pair is written first and unconditionally. Its value is percent-escaped,
            // so an expression like "EventType=32" travels as "EventType%3D32" and cannot split
            // into a separate query parameter.
            urlBuilder_.Append(global::System.Uri.EscapeDataString("filter") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(filter, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            if (page_number != null) {
                // Paging values are optional and omitted when null. Invariant formatting keeps the
                // digits free of locale separators.
                urlBuilder_.Append(global::System.Uri.EscapeDataString("page_number") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(page_number, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (page_size != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("page_size") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(page_size, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            if (order_by != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("order_by") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(order_by, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            // Version is always sent, after the optional paging and ordering pairs.
            urlBuilder_.Append(global::System.Uri.EscapeDataString("version") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(version, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            if (queue != null) {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("queue") + "=").Append(global::System.Uri.EscapeDataString(ConvertToString(queue, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            // This trims the final '&'. Both filter and version are always written, so there are
            // at least two pairs and the character removed is always an '&'. For example,
            // "/logged_events?filter=EventType%3D32&version=1.6&" becomes
            // "/logged_events?filter=EventType%3D32&version=1.6".
            urlBuilder_.Length--;

            var client_ = _httpClient;
            try {
                using (var request_ = new global::System.Net.Http.HttpRequestMessage()) {
                    request_.Method = new global::System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                    var url_ = urlBuilder_.ToString();
                    // Relative paths are allowed so a null BaseUrl still yields a request, which
                    // HttpClient resolves against its BaseAddress.
                    request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);

                    // This is the last chance to adjust the request before SendAsync.
                    PrepareRequest(client_, request_, url_);
                    // Headers-only completion means the content stream is still open here.
                    // Disposing the response before the read below would lose the body.
                    var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    try {
                        // Content headers are copied over the response headers into a single
                        // dictionary. On a duplicate name the content-header value wins.
                        var headers_ = global::System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null) {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        var status_ = ((int)response_.StatusCode).ToString();
                        // Only an exact 200 yields the GetLoggedEvents result. Every other code
                        // ends in an exception.
                        if (status_ == "200") {
                            var objectResponse_ = await ReadObjectResponseAsync<GetLoggedEvents>(response_, headers_).ConfigureAwait(false);
                            return objectResponse_.Object;
                        } else
                        if (status_ == "202") {
                            var objectResponse_ = await ReadObjectResponseAsync<NewQueuedTask>(response_, headers_).ConfigureAwait(false);
                            throw new ElrevexOnGuard<NewQueuedTask>("Queued task", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null);
                        } else
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<Error>(response_, headers_).ConfigureAwait(false);
                            throw new ElrevexOnGuard<Error>("Error", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null);
                        }
                    } finally {
                        // This releases the streamed response whether the method returns or
                        // throws.
                        if (response_ != null)
                            response_.Dispose();
                    }
                }
            } finally {
            }
        }

        /// <summary>
        /// Returns a list of Access Levels such as IsNewUsersDefault, IsWebReaderLockdownAllowed that are assigned to the specified instance.
        /// </summary>
        /// <param name="id" example="11">Instance ID</param>
        /// <param name="version" example="1.6">Specify version of REST API (i.e. 1.1, 1.2)</param>
        /// <param name="queue" example="true">If specified the task will be queued for execution and the request will immediately return HTTP 202.</param>
        /// <returns>A collection of Access Levels such as IsNewUsersDefault, IsWebReaderLockdownAllowed that are assigned to the specified instance</returns>
        /// <exception cref="Elrevex.ElrevexOnGuard">The request to the remote endpoint returned an error (often a validation error or failed business rule)</exception>
        public System.Threading.Tasks.Task<ManagedAccessLevels> GetManagedAccessLevelsAsync(string id, string version, bool? queue)
        {
            // This forwards with CancellationToken.None, so a hung request here can only end
            // through the HttpClient timeout.
            return GetManagedAccessLevelsAsync(id, version, queue, global::System.Threading.CancellationToken.None);
        }
    }
}
