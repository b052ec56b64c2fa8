/*
 * Extends the generated seller-profiles service client so that its calls go through one web
 * request built in the constructor, which lets callers attach eBay SOA HTTP headers before
 * invoking an operation. Each public setter passes an enum value to the private SetHeader, which
 * maps it either to the request's ContentType or to one of the header-name constants. Because
 * GetWebRequest hands back that stored request, the headers set after construction are the ones
 * sent with the call.
 */
using System;
using eBayAPIManager.SellerProfilesManagementService;
using System.Net;

namespace eBayAPIManager 
{
  public class SellerProfilesManagementServiceEx : SellerProfilesManagementService.SellerProfilesManagementService 
  {
    /// <summary>
    /// Header names written onto the request; CONTENT_TYPE is declared here even though the content
    /// type is set through the request property instead.
    /// </summary>
    public const string CONTENT_TYPE = "CONTENT-TYPE";
    public const string X_EBAY_SOA_GLOBAL_ID = "X-EBAY-SOA-GLOBAL-ID";
    public const string X_EBAY_SOA_MESSAGE_ENCODING = "X-EBAY-SOA-MESSAGE-ENCODING";
    public const string X_EBAY_SOA_MESSAGE_PROTOCOL = "X-EBAY-SOA-MESSAGE-PROTOCOL";
    public const string X_EBAY_SOA_SERVICE_NAME = "X-EBAY-SOA-SERVICE-NAME";
    public const string X_EBAY_SOA_OPERATION_NAME = "X-EBAY-SOA-OPERATION-NAME";
    public const string X_EBAY_SOA_REQUEST_DATA_FORMAT = "X-EBAY-SOA-REQUEST-DATA-FORMAT";
    public const string X_EBAY_SOA_RESPONSE_DATA_FORMAT = "X-EBAY-SOA-RESPONSE-DATA-FORMAT";
    public const string X_EBAY_SOA_SECURITY_TOKEN = "X-EBAY-SOA-SECURITY-TOKEN";
    public const string X_EBAY_SOA_SERVICE_VERSION = "X-EBAY-SOA-SERVICE-VERSION";
    /// <summary>
    /// Created once in the constructor and shared by the header setters and GetWebRequest, so
    /// header values build up on this one instance.
    /// </summary>
    private WebRequest webRequest;
    public SellerProfilesManagementServiceEx(string endPoint)
    {
      // Url is assigned first because the base GetWebRequest call builds the request from it.
      this.Url = endPoint;
      this.webRequest = base.GetWebRequest(new Uri(this.Url));
      // The POST method is fixed here once, so it applies to whatever operation is later invoked
      // on this instance.
      this.webRequest.Method = "POST";
    }

    /// <summary>
    /// Returns the stored request instead of building a new one, so the headers set earlier reach
    /// the call the base client makes.
    /// </summary>
    protected override WebRequest GetWebRequest(Uri uri)
    {
      return this.webRequest;
    }

    /// <summary>
    /// Each of these setters names a single header; call them after construction and before
    /// invoking the service operation.
    /// </summary>
    public void SetHeaderContentType(string headerValue)
    {
      this.SetHeader(SellerProfilesManagementServiceHeaderNames.CONTENT_TYPE, headerValue);
    }

    public void SetHeaderGlobalID(string headerValue)
    {
      this.SetHeader(SellerProfilesManagementServiceHeaderNames.X_EBAY_SOA_GLOBAL_ID, headerValue);
    }

    public void SetHeaderMessageEncoding(string headerValue)
    {
      this.SetHeader(SellerProfilesManagementServiceHeaderNames.X_EBAY_SOA_MESSAGE_ENCODING, headerValue);
    }

    public void SetHeaderMessageProtocol(string headerValue)
    {
      this.SetHeader(SellerProfilesManagementServiceHeaderNames.X_EBAY_SOA_MESSAGE_PROTOCOL, headerValue);
    }

    public void SetHeaderServiceName(string headerValue)
    {
      this.SetHeader(SellerProfilesManagementServiceHeaderNames.X_EBAY_SOA_SERVICE_NAME, headerValue);
    }

    public void SetHeaderOperationName(string headerValue)
    {
      this.SetHeader(SellerProfilesManagementServiceHeaderNames.X_EBAY_SOA_OPERATION_NAME, headerValue);
    }

    public void SetHeaderRequestDataFormat(string headerValue)
    {
      this.SetHeader(SellerProfilesManagementServiceHeaderNames.X_EBAY_SOA_REQUEST_DATA_FORMAT, headerValue);
    }

    public void SetHeaderResponseDataFormat(string headerValue)
    {
      this.SetHeader(SellerProfilesManagementServiceHeaderNames.X_EBAY_SOA_RESPONSE_DATA_FORMAT, headerValue);
    }

    public void SetHeaderSecurityToken(string headerValue)
    {
      this.SetHeader(SellerProfilesManagementServiceHeaderNames.X_EBAY_SOA_SECURITY_TOKEN, headerValue);
    }

    public void SetHeaderServiceVersion(string headerValue)
    {
      this.SetHeader(SellerProfilesManagementServiceHeaderNames.X_EBAY_SOA_SERVICE_VERSION, headerValue);
    }

    /// <summary>
    /// Translates the enum into a change on the request; a value with no matching case here is
    /// ignored without error.
    /// </summary>
    private void SetHeader(SellerProfilesManagementServiceHeaderNames headerName, string headerValue)
    {
      switch (headerName)
      {
        case SellerProfilesManagementServiceHeaderNames.CONTENT_TYPE:
          // The content type goes through the property because HTTP web requests reject
          // Content-Type when it is passed to Headers.Add.
          this.webRequest.ContentType = headerValue;
          break;
        case SellerProfilesManagementServiceHeaderNames.X_EBAY_SOA_GLOBAL_ID:
          // Headers.Add appends, so calling the same setter twice adds a second value to the
          // header rather than replacing the first.
          this.webRequest.Headers.Add(X_EBAY_SOA_GLOBAL_ID, headerValue);
          break;
        case SellerProfilesManagementServiceHeaderNames.X_EBAY_SOA_MESSAGE_ENCODING:
          this.webRequest.Headers.Add(X_EBAY_SOA_MESSAGE_ENCODING, headerValue);
          break;
        case SellerProfilesManagementServiceHeaderNames.X_EBAY_SOA_MESSAGE_PROTOCOL:
          this.webRequest.Headers.Add(X_EBAY_SOA_MESSAGE_PROTOCOL, headerValue);
          break;
        case SellerProfilesManagementServiceHeaderNames.X_EBAY_SOA_SERVICE_NAME:
          this.webRequest.Headers.Add(X_EBAY_SOA_SERVICE_NAME, headerValue);
          break;
        case SellerProfilesManagementServiceHeaderNames.X_EBAY_SOA_OPERATION_NAME:
          this.webRequest.Headers.Add(X_EBAY_SOA_OPERATION_NAME, headerValue);
          break;
        case SellerProfilesManagementServiceHeaderNames.X_EBAY_SOA_REQUEST_DATA_FORMAT:
          this.webRequest.Headers.Add(X_EBAY_SOA_REQUEST_DATA_FORMAT, headerValue);
          break;
        case SellerProfilesManagementServiceHeaderNames.X_EBAY_SOA_RESPONSE_DATA_FORMAT:
          this.webRequest.Headers.Add(X_EBAY_SOA_RESPONSE_DATA_FORMAT, headerValue);
          break;
        case SellerProfilesManagementServiceHeaderNames.X_EBAY_SOA_SECURITY_TOKEN:
          this.webRequest.Headers.Add(X_EBAY_SOA_SECURITY_TOKEN, headerValue);
          break;
        case SellerProfilesManagementServiceHeaderNames.X_EBAY_SOA_SERVICE_VERSION:
          this.webRequest.Headers.Add(X_EBAY_SOA_SERVICE_VERSION, headerValue);
          break;
      }
    }
  }
}
