// Stand-in for the outside SQL framework EvdeFen.Sql: the tokenizer and the parser of the SQL a
// user sends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace EvdeFen.Sql {
	public enum SqlTokenType { Word, Quoted, Text, Number, Parameter, Symbol, End }

	public class SqlToken {
		public SqlTokenType Type;
		public string Value;

		public bool Is(string text) {
			return (Type == SqlTokenType.Word || Type == SqlTokenType.Symbol) && string.Equals(Value, text, StringComparison.OrdinalIgnoreCase);
		}
	}

	public class SqlTokenizer {
		private readonly List<SqlToken> tokens = new List<SqlToken>();
		private int position;

		public SqlTokenizer(string text) {
			int i = 0;
			while (true) {
				while (i < text.Length && char.IsWhiteSpace(text[i])) i++;
				if (i >= text.Length) break;
				char c = text[i];
				int start = i;
				SqlToken token = new SqlToken();
				if (c == '\'') {
					StringBuilder sb = new StringBuilder();
					for (i++; ; i++) {
						if (i >= text.Length) throw new SqlException("Unterminated string in: " + text);
						if (text[i] == '\'') {
							if (i + 1 < text.Length && text[i + 1] == '\'') { sb.Append('\''); i++; continue; }
							i++;
							break;
						}
						sb.Append(text[i]);
					}
					token.Type = SqlTokenType.Text;
					token.Value = sb.ToString();
				} else if (c == '[' || c == '`' || c == '"') {
					char close = c == '[' ? ']' : c;
					int end = text.IndexOf(close, i + 1);
					if (end < 0) throw new SqlException("Unterminated identifier in: " + text);
					token.Type = SqlTokenType.Quoted;
					token.Value = text.Substring(i + 1, end - i - 1);
					i = end + 1;
				} else if (char.IsDigit(c) || (c == '.' && i + 1 < text.Length && char.IsDigit(text[i + 1]))) {
					while (i < text.Length && (char.IsDigit(text[i]) || text[i] == '.')) i++;
					token.Type = SqlTokenType.Number;
					token.Value = text.Substring(start, i - start);
				} else if (c == '@' || c == ':' && i + 1 < text.Length && char.IsLetter(text[i + 1])) {
					for (i++; i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_'); i++) { }
					token.Type = SqlTokenType.Parameter;
					token.Value = "@" + text.Substring(start + 1, i - start - 1);
				} else if (char.IsLetter(c) || c == '_') {
					while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_' || text[i] == ':' || text[i] == '#' || text[i] == '$')) i++;
					token.Type = SqlTokenType.Word;
					token.Value = text.Substring(start, i - start);
				} else {
					string two = i + 1 < text.Length ? text.Substring(i, 2) : null;
					token.Type = SqlTokenType.Symbol;
					token.Value = two == "<=" || two == ">=" || two == "<>" || two == "!=" ? two : c.ToString();
					i += token.Value.Length;
				}
				tokens.Add(token);
			}
		}

		public SqlToken Peek(int ahead = 0) {
			int at = position + ahead;
			return at < tokens.Count ? tokens[at] : new SqlToken { Type = SqlTokenType.End, Value = "" };
		}

		public SqlToken NextToken() {
			SqlToken token = Peek();
			if (position < tokens.Count) position++;
			return token;
		}

		public bool EOF() { return position >= tokens.Count; }

		public SqlToken EnsureNextToken(string text) {
			SqlToken token = NextToken();
			if (!token.Is(text)) {
				throw new SqlException("Expected '" + text + "' but found '" + token.Value + "'.");
			}
			return token;
		}

		public bool TryNext(string text) {
			if (Peek().Is(text)) { position++; return true; }
			return false;
		}
	}

	public class SqlParser {
		private static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
			"SELECT", "FROM", "WHERE", "AND", "OR", "NOT", "JOIN", "INNER", "LEFT", "RIGHT", "ON", "ORDER", "BY", "LIMIT",
			"TOP", "AS", "SET", "VALUES", "INTO", "IN", "IS", "NULL", "LIKE", "ASC", "DESC", "GROUP", "ADD"
		};

		private readonly SqlTokenizer tokens;
		private SqlStatement current;

		public SqlParser(string sql) : this(new SqlTokenizer(sql)) { }

		public SqlParser(SqlTokenizer tokens) { this.tokens = tokens; }

		public SqlCommandInfo ParseCommand() {
			SqlToken first = tokens.NextToken();
			SqlCommandInfo command;
			if (first.Is("SELECT")) {
				command = new SqlCommandInfo(StatementType.SELECT, ParseSelectBody(new SqlSelectStatement(null)));
			} else if (first.Is("INSERT") || first.Is("UPSERT")) {
				command = ParseInsert(first.Is("INSERT"));
			} else if (first.Is("UPDATE")) {
				SqlUpdateStatement update = new SqlUpdateStatement();
				current = update;
				SqlTable table = ParseTable();
				tokens.EnsureNextToken("SET");
				do {
					string name = ParseName(out SqlTable ignored);
					tokens.EnsureNextToken("=");
					update.GetColumns().Add(new SqlGeneralColumn(name, ParseOperand()));
				} while (tokens.TryNext(","));
				update.Set(table, tokens.TryNext("WHERE") ? ParseCondition() : null);
				command = new SqlCommandInfo(StatementType.UPDATE, update);
			} else if (first.Is("DELETE")) {
				SqlDeleteStatement delete = new SqlDeleteStatement();
				current = delete;
				tokens.TryNext("FROM");
				SqlTable table = ParseTable();
				delete.Set(table, tokens.TryNext("WHERE") ? ParseCondition() : null);
				command = new SqlCommandInfo(StatementType.DELETE, delete);
			} else if (first.Is("CREATE") || first.Is("ALTER") || first.Is("DROP")) {
				command = ParseTableStatement(first);
			} else {
				throw new SqlException("Unsupported statement: '" + first.Value + "'.");
			}
			tokens.TryNext(";");
			if (!tokens.EOF()) {
				throw new SqlException("Unexpected '" + tokens.Peek().Value + "' in the statement.");
			}
			return command;
		}

		// INSERT|UPSERT INTO t [(cols)] VALUES (...) or INSERT INTO t [(cols)] SELECT ...
		private SqlCommandInfo ParseInsert(bool insert) {
			SqlModifyStatement statement = insert ? (SqlModifyStatement) new SqlInsertStatement() : new SqlUpsertStatement();
			current = statement;
			tokens.TryNext("INTO");
			SqlTable table = ParseTable();
			List<string> names = new List<string>();
			if (tokens.TryNext("(")) {
				do {
					names.Add(ParseName(out SqlTable ignored));
				} while (tokens.TryNext(","));
				tokens.EnsureNextToken(")");
			}
			if (tokens.TryNext("VALUES")) {
				tokens.EnsureNextToken("(");
				int index = 0;
				do {
					if (index >= names.Count) throw new SqlException("More values than columns in the INSERT.");
					statement.GetColumns().Add(new SqlGeneralColumn(names[index++], ParseOperand()));
				} while (tokens.TryNext(","));
				tokens.EnsureNextToken(")");
				if (index != names.Count) throw new SqlException("Fewer values than columns in the INSERT.");
			} else {
				tokens.EnsureNextToken("SELECT");
				SqlStatement outer = current;
				statement.SetSelect(ParseSelectBody(new SqlSelectStatement(null)));
				current = outer;
				current.Parameters.AddRange(statement.GetSelect().Parameters);
				foreach (string name in names) {
					statement.GetColumns().Add(new SqlGeneralColumn(name));
				}
			}
			statement.Set(table, null);
			return new SqlCommandInfo(insert ? StatementType.INSERT : StatementType.UPSERT, statement);
		}

		private SqlCommandInfo ParseTableStatement(SqlToken verb) {
			SqlTableStatement statement = new SqlTableStatement();
			current = statement;
			tokens.EnsureNextToken("TABLE");
			SqlTable table = ParseTable();
			StatementType type = verb.Is("CREATE") ? StatementType.CREATE : verb.Is("ALTER") ? StatementType.ALTER : StatementType.DROP;
			if (type == StatementType.CREATE && tokens.TryNext("(")) {
				do {
					statement.GetColumns().Add(new SqlGeneralColumn(ParseName(out SqlTable ignored)));
					SkipColumnType();
				} while (tokens.TryNext(","));
				tokens.EnsureNextToken(")");
			} else if (type == StatementType.ALTER) {
				tokens.EnsureNextToken("ADD");
				tokens.TryNext("COLUMN");
				statement.GetColumns().Add(new SqlGeneralColumn(ParseName(out SqlTable ignored)));
				SkipColumnType();
			}
			statement.Set(table, null);
			return new SqlCommandInfo(type, statement);
		}

		// A column's type and options in CREATE TABLE carry nothing for the REST server: skipped.
		private void SkipColumnType() {
			int depth = 0;
			while (!tokens.EOF() && (depth > 0 || !(tokens.Peek().Is(",") || tokens.Peek().Is(")")))) {
				SqlToken t = tokens.NextToken();
				if (t.Is("(")) depth++;
				if (t.Is(")")) depth--;
			}
		}

		private SqlQueryStatement ParseSelectBody(SqlQueryStatement select) {
			current = select;
			int limit = -1;
			if (tokens.TryNext("TOP")) {
				limit = int.Parse(tokens.NextToken().Value, CultureInfo.InvariantCulture);
			}
			do {
				if (tokens.TryNext("*")) {
					select.GetColumns().Add(new SqlWildcardColumn());
					continue;
				}
				SqlTable owner;
				string name = ParseName(out owner);
				SqlColumn column = name == "*" ? (SqlColumn) new SqlWildcardColumn() : new SqlGeneralColumn(owner, name);
				if (tokens.TryNext("AS") || IsAlias(tokens.Peek())) {
					column.SetAlias(tokens.NextToken().Value);
				}
				select.GetColumns().Add(column);
			} while (tokens.TryNext(","));
			tokens.EnsureNextToken("FROM");
			SqlTable table = ParseTable();
			while (tokens.Peek().Is("JOIN") || tokens.Peek().Is("INNER") || tokens.Peek().Is("LEFT")) {
				if (!tokens.TryNext("JOIN")) {
					tokens.NextToken();
					tokens.TryNext("OUTER");
					tokens.EnsureNextToken("JOIN");
				}
				SqlTable joined = ParseTable();
				tokens.EnsureNextToken("ON");
				select.GetJoins().Add(new SqlJoin(joined, ParseCondition()));
			}
			select.Set(table, tokens.TryNext("WHERE") ? ParseCondition() : null);
			if (tokens.TryNext("ORDER")) {
				tokens.EnsureNextToken("BY");
				do {
					SqlTable owner;
					SqlOrderBy order = new SqlOrderBy { Column = new SqlGeneralColumn(ParseName(out owner)) };
					order.Descending = tokens.TryNext("DESC");
					if (!order.Descending) tokens.TryNext("ASC");
					select.OrderBy.Add(order);
				} while (tokens.TryNext(","));
			}
			if (tokens.TryNext("LIMIT")) {
				limit = int.Parse(tokens.NextToken().Value, CultureInfo.InvariantCulture);
			}
			select.Limit = limit;
			return select;
		}

		private static bool IsAlias(SqlToken token) {
			return token.Type == SqlTokenType.Quoted || token.Type == SqlTokenType.Word && !Keywords.Contains(token.Value);
		}

		// [catalog.][schema.]table [[AS] alias]
		private SqlTable ParseTable() {
			List<string> parts = new List<string> { ParseIdentifier() };
			while (tokens.TryNext(".")) parts.Add(ParseIdentifier());
			string alias = null;
			if (tokens.TryNext("AS") || IsAlias(tokens.Peek())) {
				alias = tokens.NextToken().Value;
			}
			int n = parts.Count;
			return new SqlTable(n > 2 ? parts[n - 3] : null, n > 1 ? parts[n - 2] : null, parts[n - 1], alias);
		}

		// [[catalog.]schema.][table.]column, the owning table returned apart.
		private string ParseName(out SqlTable owner) {
			List<string> parts = new List<string> { ParseIdentifier() };
			while (tokens.TryNext(".")) {
				parts.Add(tokens.TryNext("*") ? "*" : ParseIdentifier());
			}
			int n = parts.Count;
			owner = n > 1 ? new SqlTable(n > 3 ? parts[n - 4] : null, n > 2 ? parts[n - 3] : null, parts[n - 2], null) : null;
			return parts[n - 1];
		}

		private string ParseIdentifier() {
			SqlToken token = tokens.NextToken();
			if (token.Type != SqlTokenType.Word && token.Type != SqlTokenType.Quoted) {
				throw new SqlException("Expected a name but found '" + token.Value + "'.");
			}
			return token.Value;
		}

		public SqlExpression ParseExpression() {
			return ParseOr();
		}

		private SqlConditionNode ParseCondition() {
			SqlExpression e = ParseOr();
			if (!(e is SqlConditionNode)) throw new SqlException("Expected a condition.");
			return (SqlConditionNode) e;
		}

		private SqlExpression ParseOr() {
			SqlExpression left = ParseAnd();
			while (tokens.TryNext("OR")) left = new SqlCondition(left, SqlLogicalOperator.Or, ParseAnd());
			return left;
		}

		private SqlExpression ParseAnd() {
			SqlExpression left = ParseNot();
			while (tokens.TryNext("AND")) left = new SqlCondition(left, SqlLogicalOperator.And, ParseNot());
			return left;
		}

		private SqlExpression ParseNot() {
			if (tokens.TryNext("NOT")) return Negate(ParseNot());
			return ParsePredicate();
		}

		private static readonly Dictionary<string, string> Opposites = new Dictionary<string, string> {
			{ "=", "!=" }, { "!=", "=" }, { "<", ">=" }, { ">=", "<" }, { ">", "<=" }, { "<=", ">" }, { "LIKE", "NOT LIKE" },
			{ "NOT LIKE", "LIKE" }, { "IN", "NOT IN" }, { "NOT IN", "IN" }, { "IS NULL", "IS NOT NULL" }, { "IS NOT NULL", "IS NULL" }
		};

		// The default normalization: NOT is pushed into the comparisons it covers.
		private static SqlExpression Negate(SqlExpression e) {
			if (e is SqlCriteria) {
				SqlCriteria c = (SqlCriteria) e;
				return new SqlCriteria(c.GetLeft(), Opposites[c.GetOperatorAsString()], c.GetRight());
			}
			if (e is SqlCondition) {
				SqlCondition c = (SqlCondition) e;
				return new SqlCondition(Negate(c.GetLeft()), c.GetLogicOp() == SqlLogicalOperator.And ? SqlLogicalOperator.Or : SqlLogicalOperator.And, Negate(c.GetRight()));
			}
			return e is SqlConditionNot ? ((SqlConditionNot) e).GetCondition() : new SqlConditionNot(e);
		}

		private SqlExpression ParsePredicate() {
			SqlExpression left = ParseOperand();
			if (left is SqlConditionNode) return left;
			SqlToken t = tokens.Peek();
			if (t.Is("IS")) {
				tokens.NextToken();
				bool not = tokens.TryNext("NOT");
				tokens.EnsureNextToken("NULL");
				return new SqlCriteria(left, not ? "IS NOT NULL" : "IS NULL", new SqlValueExpression(new SqlValue(SqlValueType.NULL, null)));
			}
			bool negated = t.Is("NOT") && (tokens.Peek(1).Is("IN") || tokens.Peek(1).Is("LIKE"));
			if (negated) {
				tokens.NextToken();
				t = tokens.Peek();
			}
			if (t.Is("IN")) {
				tokens.NextToken();
				SqlExpression list = ParseOperand();
				if (!(list is SqlExpressionList)) list = new SqlExpressionList(new[] { list });
				return new SqlCriteria(left, negated ? "NOT IN" : "IN", list);
			}
			if (t.Is("LIKE")) {
				tokens.NextToken();
				return new SqlCriteria(left, negated ? "NOT LIKE" : "LIKE", ParseOperand());
			}
			if (t.Type == SqlTokenType.Symbol && (t.Value == "=" || t.Value == "<>" || t.Value == "!=" || t.Value == "<" || t.Value == "<=" || t.Value == ">" || t.Value == ">=")) {
				tokens.NextToken();
				return new SqlCriteria(left, t.Value == "<>" ? "!=" : t.Value, ParseOperand());
			}
			return left;
		}

		// A literal, a parameter, a column, or a parenthesised condition or value list.
		private SqlExpression ParseOperand() {
			SqlToken t = tokens.Peek();
			switch (t.Type) {
				case SqlTokenType.Text:
					tokens.NextToken();
					return new SqlValueExpression("'" + t.Value + "'", new SqlValue(SqlValueType.STRING, t.Value));
				case SqlTokenType.Number:
					tokens.NextToken();
					return new SqlValueExpression(t.Value, new SqlValue(SqlValueType.NUMBER, decimal.Parse(t.Value, CultureInfo.InvariantCulture)));
				case SqlTokenType.Parameter:
					tokens.NextToken();
					SqlValueExpression p = new SqlValueExpression(t.Value);
					if (current != null) current.Parameters.Add(p);
					return p;
			}
			if (t.Is("-") && tokens.Peek(1).Type == SqlTokenType.Number) {
				tokens.NextToken();
				string text = "-" + tokens.NextToken().Value;
				return new SqlValueExpression(text, new SqlValue(SqlValueType.NUMBER, decimal.Parse(text, CultureInfo.InvariantCulture)));
			}
			if (t.Is("NULL")) {
				tokens.NextToken();
				return new SqlValueExpression("NULL", new SqlValue(SqlValueType.NULL, null));
			}
			if (t.Is("TRUE") || t.Is("FALSE")) {
				tokens.NextToken();
				return new SqlValueExpression(t.Value, new SqlValue(SqlValueType.BOOLEAN, t.Is("TRUE")));
			}
			if (t.Is("(")) {
				tokens.NextToken();
				List<SqlExpression> items = new List<SqlExpression>();
				do {
					items.Add(ParseOr());
				} while (tokens.TryNext(","));
				tokens.EnsureNextToken(")");
				return items.Count == 1 && items[0] is SqlConditionNode ? items[0] : new SqlExpressionList(items.ToArray());
			}
			SqlTable owner;
			string name = ParseName(out owner);
			return new SqlGeneralColumn(owner, name);
		}
	}
}
