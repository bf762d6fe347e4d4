/*
 * Declares the program's configuration as a flat set of get-only properties, so callers can read
 * settings but never change them through this contract. Each value arrives already typed as a
 * string, Guid, int, short, long, bool, byte array, string array or enum, so callers do no
 * conversion of their own except where a numeric-sounding setting is typed string. Related
 * settings sit side by side under a shared name prefix, such as a URL, user and key for one
 * service. The System using is there for Guid, and AS.Core.Logging supplies the LogLevel and
 * LogTransportProtocol enums.
 */
using System;
using AS.Core.Logging;

namespace AS.Core.Interfaces
{
    public interface IEnvironmentVariables
    {
        /// <summary>
        /// Connection strings stay plain strings here; any parsing of their parts is left to
        /// whatever client receives them.
        /// </summary>
        string ActiveProjectsStorageConnectionString { get; }
        /// <summary>
        /// The Akv group pairs one base URI with a Guid client ID and a string secret for each of
        /// four apps (common functions, operations worker, tenant API, relevance API), so adding
        /// another app means adding two members that every implementation must then supply.
        /// </summary>
        string AkvBaseUri { get; }
        Guid AkvCommonFunctionsClientID { get; }
        string AkvCommonFunctionsClientSecret { get; }
        Guid AkvOperationsWorkerClientId { get; }
        string AkvOperationsWorkerClientSecret { get; }
        Guid AkvTenantApiClientId { get; }
        string AkvTenantApiClientSecret { get; }
        Guid AkvRelevanceApiClientId { get; }
        string AkvRelevanceApiClientSecret { get; }
        /// <summary>
        /// ApiKey is a Guid rather than a string, the same type as the apiKey parameter of
        /// IValravikAccessHelperFactory.GetAccessHelper, so a caller that needs it as text, for
        /// example in a header, must format it.
        /// </summary>
        Guid ApiKey { get; }
        string ApiPartnersUrl { get; }
        string ApiUriProtocol { get; }
        string AppNameASOpsWorker { get; }
        string AppNameJobsWatcher { get; }
        string AppNameTenantJobWorker { get; }
        string AuthDBCloudAuthUserConnectionString { get; }
        string AuthDBNeedlesUserConnectionString { get; }
        string BacPacContainer { get; }
        string BasicKeyTwilio { get; }
        string BasicUserTwilio { get; }
        string CloudAuditStorageConnectionString { get; }
        Guid CloudIntegrationId { get; }
        /// <summary>
        /// The CosmosDB group holds one URL, a read-write and a read-only key, and separate
        /// database and collection names, so each collection name is set independently of the
        /// others.
        /// </summary>
        string CosmosDBWebhookSubscriptionStoreCollectionName { get; }
        string CosmosDBActivityFeedName { get; }
        string CosmosDBActivityFeedCollectionName { get; }
        string CosmosDBStaffNotificationStoreCollectionName { get; }
        string CosmosDBDocAssemblyName { get; }
        string CosmosDBPrimaryKey { get; }
        string CosmosDBPrimaryKeyReadOnly { get; }
        string CosmosDBTagsCollectionName { get; }
        string CosmosDBUrl { get; }
        string CsvGraphsContainer { get; }
        string DigitalDisbursementsAccessKey { get; }
        string DigitalDisbursementsAuthUrl { get; }
        string DigitalDisbursementsSecretKey { get; }
        string DigitalDisbursementsUrl { get; }
        string DigitalDisbursementsVerificationSecret { get; }
        string DoNotReplyEmail { get; }
        string DoNotReplyName { get; }
        string DocAssemblyBackupContainerName { get; }
        string DocAssemblyIntegrationId { get; }
        string DocAssemblyServiceUrl { get; }
        string DocAssemblyTagMigrationVersion { get; }
        /// <summary>
        /// Two prefix spellings, DocuSign and Docusign, are both used; keep member names exactly as
        /// they are, because implementations and callers bind to them by name. The client ID,
        /// client secret, integration key and secret key are typed Guid, so none of them can carry
        /// a value that is not a GUID.
        /// </summary>
        Guid DocuSignClientId { get; }
        Guid DocuSignClientSecret { get; }
        string DocuSignServiceKey { get; }
        string DocusignApiAuthUrl { get; }
        string DocusignApiBaseUri { get; }
        Guid DocusignIntegrationKey { get; }
        Guid DocusignSecretKey { get; }
        string EmailTemplateLogoContainerUrl { get; }
        bool EnableLog { get; }
        bool EnableSqlCommandTextInstrumentation { get; }
        string FirmLogoStorageConnectionString { get; }
        string FromName { get; }
        /// <summary>
        /// Two separate int limits for feed export; nothing in this interface ties one to the
        /// other, so any ordering between them is left to the implementation and its callers.
        /// </summary>
        int FeedExportImmediateSoftLimit { get; }
        int FeedExportPhysicalMaxLimit { get; }
        /// <summary>
        /// Several database numbers and counts are short, not int: IDaaSCacheConnectionDb, the
        /// RedisCache DbNum members, the queue retry values, MTUserThreshold and Sentinel.
        /// IDaaSRedisCacheNeedlesDbNum is int. Passing a short where an int is expected widens
        /// implicitly, but storing an int into one of these shorts needs an explicit cast.
        /// </summary>
        short IDaaSCacheConnectionDb { get; }
        string IDaaSDBConn { get; }
        string IDaaSTwilioFromPhone { get; }
        string IDaaSSendGridFromEmail { get; }
        string IDaaSServiceBasicKey { get; }
        string IDaaSServiceBasicUser { get; }
        string IDaaSServiceUrl { get; }
        string IDaaSAuthCompleteUrl { get; }
        string IronKey { get; }
        string JobScheduledApiUrl { get; }
        /// <summary>
        /// This LogLevel is the AS.Core.Logging enum (Error 0, Info 1, Debug 2). Where a type is
        /// expected, C# does not look at properties, so the property named LogLevel below does not
        /// hide the enum here.
        /// </summary>
        LogLevel JobWatcherLogLevel { get; }
        string JsonContainer { get; }
        int LargeFirmUsers { get; }
        /// <summary>
        /// This member is a short, not the LogLevel enum, so comparing it with an enum level needs
        /// a cast, and the type does not limit it to the enum's range of 0 to 2.
        /// </summary>
        short LogLevel { get; }
        /// <summary>
        /// The login lockout settings form one group: an attempt count, a base duration in seconds,
        /// a cooldown factor and an attempt counter duration as ints, plus one enable flag for each
        /// login path (user login, MFA, and third party and partner), so each path can be switched
        /// on or off on its own.
        /// </summary>
        int LoginLockoutAttempts { get; }
        int LoginLockoutBaseDurationSeconds { get; }
        int LoginLockoutCooldownDurationFactor { get; }
        int LoginLockoutAttemptCounterDuration { get; }
        bool LoginLockoutCheckEnabledUserLogin { get; }
        bool LoginLockoutCheckEnabledMfa { get; }
        bool LoginLockoutCheckEnabledThirdPartyAndPartner { get; }
        short MTUserThreshold { get; }
        Guid ValravikAdvancedAnalyticsFunctionsAppId { get; }
        string ValravikAdvancedAnalyticsFunctionsUrl { get; }
        string ValravikAllowedOrigins { get; }
        string ValravikBaseWebsite { get; }
        string ValravikDBPassword { get; }
        string ValravikDBUser { get; }
        Guid ValravikUIIntegrationId { get; }
        Guid QbIntegratorIntegrationId { get; }
        string ValravikUiAppInsightsKey { get; }
        string ValravikUiAppInsightsLogLevel { get; }
        string ValravikProvisioningConnectionString { get; }
        string ProvisioningDBConnectionString { get; }
        string ProvisioningStorageConnectionString { get; }
        string ProxyApiBaseUrl { get; }
        string ProxyApiUrl { get; }
        string ProxyBasicKey { get; }
        string ProxyBasicUser { get; }
        string ProxyCorsOrigins { get; }
        string QueueChannelPrefix { get; }
        /// <summary>
        /// QueueRetryCount and QueueRetryPause are shorts with the same types as RetryCount and
        /// RetryPause on IRedisQueueConfiguration, and QueueChannelPrefix has the same type as its
        /// ChannelPrefix. The unit of the pause is not stated anywhere here.
        /// </summary>
        short QueueRetryCount { get; }
        short QueueRetryPause { get; }
        short RedisCacheNeedlesDbNum { get; }
        string RedisCacheNeedlesConnectionString { get; }
        string RedisCacheWorkerQueueConnectionString { get; }
        string RedisCacheWorkerQueueUri { get; }
        short RedisCacheValravikQueueDbNum { get; }
        short RedisCacheWorkerQueueDbNum { get; }
        string RelevanceApiUrl { get; }
        string ScheduledJobsBasicKey { get; }
        string ScheduledJobsBasicUser { get; }
        string ScrambleScript { get; }
        string SendGridKey { get; }
        string SendGridUser { get; }
        short Sentinel { get; }
        string ServiceBusListenConnectionString { get; }
        string ServiceBusSenderConnectionString { get; }
        string ServiceBusTopicOneDriveUploadTemplateSenderName { get; }
        /// <summary>
        /// The type is written as Core.Enums.ServiceEnvironment instead of being brought in with a
        /// using directive; from inside AS.Core.Interfaces, Core resolves to AS.Core.
        /// </summary>
        Core.Enums.ServiceEnvironment ServiceEnvironment { get; }
        string SharedServicesStorageConnectionString { get; }
        string SignalRServiceConnectionString { get; }
        string SigningKey { get; }
        string StorageConnectionString { get; }
        string SysAidAcct { get; }
        string SysAidEndpointUrl { get; }
        string SysAidPwd { get; }
        string SysAidUser { get; }
        string SystemConfigConnectionString { get; }
        string SystemPhoneNumber { get; }
        Guid TenantDirectoryID { get; }
        Guid TenantDirectoryIdV2 { get; }
        Guid TenantJobWorkerIntegrationId { get; }
        LogLevel TenantJobWorkerLogLevel { get; }
        string TenantStatements { get; }
        string TwilioAccountSid { get; }
        string TwilioAuthToken { get; }
        string TwilioIncomingHookUrl { get; }
        string TwilioPolicySid { get; }
        string TwilioA2PRegulationSid { get; }
        string TwilioPrimaryCustomerProfileSid { get; }
        string TwilioExternalCampaingMessage1 { get; }
        string TwilioExternalCampaingMessage2 { get; }
        string TwilioExternalCampaingDescription { get; }
        /// <summary>
        /// UploadChunkSize is an int with no unit stated, and the type alone does not rule out zero
        /// or negative values.
        /// </summary>
        int UploadChunkSize { get; }
        string ZipFileDownloadContainer { get; }
        string CsvImportQueueContainer { get; }
        string ComputerVisionUrl { get; }
        string ComputerVisionKey { get; }
        Guid SystemStaff { get; }
        Guid OneDriveClientId { get; }
        string OneDriveClientSecret { get; }
        int ReportCmdTimeoutInSecs { get; }
        bool RelevanceEnabled { get; }
        /// <summary>
        /// The default page size and the search V2 page size are separate ints, so the two can be
        /// set to different values.
        /// </summary>
        int DefaultPageSize { get; }
        int DefaultSearchV2PageSize { get; }
        string MicrosoftGraphAdminPermissions { get; }
        string MicrosoftGraphUserPermissions { get; }
        string SyncfusionKey { get; }
        string QboApiUrl { get; }
        string QboApiMinorVersion { get; }
        int DocSearchMaxResults { get; }
        string CacheConnection { get; }
        string OperationsAPI { get; }
        string OperationsAPIBasicUser { get; }
        string OperationsAPIBasicKey { get; }
        /// <summary>
        /// AesKey and AesIv come back as raw byte arrays, so callers do no text decoding. The type
        /// fixes no length, so any size check falls to whoever uses them.
        /// </summary>
        byte[] AesKey { get; }
        byte[] AesIv { get; }
        /// <summary>
        /// DocusignValidExtensions and LawPayIps are the only string-array settings, so callers
        /// receive their items already split apart.
        /// </summary>
        string[] DocusignValidExtensions { get; }
        string QboVerificationSecret { get; }
        string LawPayClientId { get; }
        string LawPayClientSecret { get; }
        string LawPaySignInUrl { get; }
        string LawPaySignUpUrl { get; }
        string LawPayTokenUrl { get; }
        string LawPayBaseUrl { get; }
        string LawPayMerchantUrl { get; }
        string LawPaySecureAffinipayUrl { get; }
        string[] LawPayIps { get; }
        bool LawPayTestMode { get; }
        string MailChimpClientSecret { get; }
        string MailChimpClientId { get; }
        string MailChimpAuthorizationHost { get; }
        string FromNameAudienceCampaign { get; }
        string FromEmailAudienceCampaign { get; }
        string MailChimpApiUrl { get; }
        string MailChimpPermissionReminder { get; }
        string LogglyCustomerToken { get; }
        string LogglyHostName { get; }
        int LogglyPort { get; }
        /// <summary>
        /// The Loggly token, host, port, transport and level have the same types as the matching
        /// getters on ILogglyConfiguration: string, string, int, LogTransportProtocol and LogLevel.
        /// </summary>
        LogTransportProtocol LogglyTransportProtocol { get; }
        LogLevel LogglyLogLevel { get; }
        int IDaaSRedisCacheNeedlesDbNum { get; }
        string IDaaSIntegrationId { get; }
        string IDaaSIntegrationKey { get; }
        string IDaaSJwtAuthorityUrl { get; }
        LogLevel IDaaSLogLevel { get; }
        bool IDaaSLoggingEnabled { get; }
        string QBOClientID { get; }
        string QBOClientSecret { get; }
        string QBOEnvironment { get; }
        string SamlLicenseKey { get; }
        string SamlLicenseName { get; }
        string ValravikAPI { get; }
        string SSOClientId { get; }
        int MailChimpContactLimit { get; }
        string PowerBIServiceApiRoot { get; }
        /// <summary>
        /// Many PowerBI settings come in unsuffixed and V2 pairs, as does TenantDirectoryID with
        /// TenantDirectoryIdV2. Both halves of each pair are members, so every implementation must
        /// supply both.
        /// </summary>
        string PowerBIServiceApiRootV2 { get; }
        Guid PowerBIApplicationId { get; }
        Guid PowerBIApplicationIdV2 { get; }
        string PowerBIClientSecret { get; }
        string PowerBIClientSecretV2 { get; }
        Guid PowerBIClientSecretId { get; }
        string PowerBIAADAuthorityUrl { get; }
        string PowerBIAADAuthorityUrlV2 { get; }
        string PowerBIAADScope { get; }
        string PowerBIAADScopeV2 { get; }
        string PowerBIAADAuthenticationType { get; }
        string PowerBIAADAuthenticationTypeV2 { get; }
        Guid PowerBICapacityId { get; }
        Guid PowerBIAdminObjectId { get; }
        string PowerBIAdminEmailAddress { get; }
        Guid PowerBIGatewayId { get; }
        Guid PowerBILakehouseConnectionClusterId { get; }
        Guid PowerBILakehouseConnectionDatasourceId { get; }
        Guid PowerBITemplatesGroupId { get; }
        string PowerBIAkvBaseUri { get; }
        string PowerBIDataLakeServer { get; }
        Guid PowerBIDataLakeServerSubscriptionId { get; }
        string PowerBIDataLakeServerResourceGroupName { get; }
        string PowerBIDataLakeServerName { get; }
        string AdvancedAnalyticsApi { get; }
        string Data247ApiUrl { get; }
        string Data247ApiKey { get; }
        string TwilioUrl { get; }
        /// <summary>
        /// A second log level and customer token specific to the advanced analytics API, separate
        /// from the general Loggly level and token above.
        /// </summary>
        LogLevel AdvancedAnalyticsApiLogLevel { get; }
        string AdvancedAnalyticsApiLogglyCustomerToken { get; }
        string CyclrClientId { get; }
        string CyclrClientSecret { get; }
        string CyclrBaseUrl { get; }
        string CyclrWebhookBaseUrl { get; }
        string CyclrWebhookInstallUID { get; }
        string CyclrWebhookActivateUID { get; }
        string CyclrWebhookDeactivateUID { get; }
        string CyclrWebhookDeleteUID { get; }
        string CyclrLTBWebhookAPIKey { get; }
        string LawToolBoxUsername { get; }
        string LawToolBoxPassword { get; }
        string LawToolBoxBaseUrl { get; }
        bool LawToolBoxTestMode { get; }
        string OpenAIServiceKey { get; }
        string OpenAIServiceUrl { get; }
        string OpenAISecondaryServiceKey { get; }
        string OpenAISecondaryServiceUrl { get; }
        string OpenAIDeploymentNameQuickModel { get; }
        string OpenAIDeploymentNameDeepModel { get; }
        string OpenAIDeploymentNameResearchModel { get; }
        string FormRecognizerEndpoint { get; }
        string FormRecognizerKey { get; }
        string LanguageServiceEndpoint { get; }
        string LanguageServiceKey { get; }
        string RingCentralAPIServerURL { get; }
        string RingCentralClientID { get; }
        string RingCentralClientSecret { get; }
        /// <summary>
        /// The two Outlook event cache TTLs are ints with no unit in their names, unlike
        /// OutlookEventAttachmentsTTLHours.
        /// </summary>
        int OutlookEventCacheTTL { get; }
        int OutlookEventCacheLogTTL { get; }
        string OcrDocumentContainer { get; }
        string AnnouncementsStorageAccount { get; }
        string ChangeNotificationEncryptionName { get; }
        string ChangeNotificationEncryptionPrivateKey { get; }
        string ChangeNotificationEncryptionPublicKey { get; }
        string EventHubChangeNotificationUrl { get; }
        string StampsComServiceUrl { get; }
        Guid StampsComIntegrationId { get; }
        int ValravikAIChatLastMessages { get; }
        int ValravikCallbackTimeout { get; }
        string ValravikCallbackLogContainer { get; }
        string RedisConnectionString { get; }
        string ELawAuthenticationUrl { get; }
        string ELawAuthenticationAPIUrl { get; }
        bool GeneratePartnerAPISwaggerDocuments { get; }
        /// <summary>
        /// The permission cache mixes two int settings in minutes (scan frequency and TTL) with two
        /// long-typed size settings (maximum units and unit weight).
        /// </summary>
        int PermissionCacheExpirationScanFrequencyMinutes { get; }
        long PermissionCacheMaximumUnits { get; }
        int PermissionCacheTTLMinutes { get; }
        long PermissionCacheUnitWeight { get; }
        string OutlookCallbackEventHubName { get; }
        string OutlookCallbackEventHubServiceBusName { get; }
        string OutlookEventAttachmentsContainer { get; }
        /// <summary>
        /// Although its name refers to hours, this setting is a string, so a caller that needs a
        /// number must parse it and decide what to do with text that does not parse.
        /// </summary>
        string OutlookEventAttachmentsTTLHours { get; }
    }
}
