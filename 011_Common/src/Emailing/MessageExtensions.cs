/*
 * Formats message headers as "Name: Value" lines for notification text, leaving out From and To
 * headers whose value is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common.Collections;
using Enterprise.Common.ExtensionAlgorithms;

namespace Common.Emailing
{
	public static class MessageExtensions
	{
		private const string FromHeaderName = "From";
		private const string ToHeaderName = "To";

		public static string ToNotificationText(this IEnumerable<MessageHeader> headers)
		{
			return headers
				.Where(HeaderValid)
				.Select(header => $"{header.Name}: {header.Value}")
				.JoinToString(Environment.NewLine);
		}

		private static bool HeaderValid(MessageHeader header)
		{
			// Every other header is kept even when empty. From and To match case-insensitively, so
			// an empty "to" header is dropped too.
			return (!header.Name.EqualsIgnoreCase(FromHeaderName) && !header.Name.EqualsIgnoreCase(ToHeaderName)) || !string.IsNullOrEmpty(header.Value);
		}
	}
}
