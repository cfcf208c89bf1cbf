/*
 * An exception carrying an error code and message, which Dialog turns into display text; the base
 * Exception message is left at its default.
 */
using System;

public class ResponseException : Exception {
	private int errorCode;
	private string errorMsg;
	public ResponseException(int errorCode, string errorMsg) {
		this.errorCode = errorCode;
		this.errorMsg = errorMsg;
	}
	public int ErrorCode {
		get {
			return errorCode;
		}
	}
	public string ErrorMsg {
		get {
			return errorMsg;
		}
	}
}
