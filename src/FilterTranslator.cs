namespace ApacheHBaseConnector {
using System;
using System.Data.Common;
using EvdeFen.Sql;

internal class FilterTranslator : FilterTranslatorBase {
	public void SetConnection(HBaseConnection value) {
		this.connection = value;
	}

	public void SetEvaluationResult(EvaluationResult value) {
		this.evaluationResult = value;
	}

	// Gets the row key values from the given statement.
	public string[] GetUpsertValues(SqlStatement statement, QueryParameterCollection parameters) {
		if (statement is SqlUpsertStatement) {
			SqlCollection<SqlColumn> columns = statement.GetColumns(HBaseConnectorBase.RowKeyColumn, HBaseConnectorBase.RowKeyColumn);
			if (columns.Size() > 0) {
				string[] values = new string[columns.Size()];
				for (int index = 0; index < columns.Size(); index++) {
          values[index] = columns.Get(index).GetValueExpr().Evaluate().GetValueAsString((string) null);
				}
				return values;
			}
		} else {
			ColumnMap columnValues = new ColumnMap();
			BuildFilterExpression(statement.GetCriteria(), false, parameters, null, null, columnValues, true);
			return ValueHelper.Split((string) (columnValues.Get(HBaseConnectorBase.RowKeyName)), true, ",");
		}

		return null;
	}

	// Adds the selected columns to the request.
	public void AddColumnSelection(SqlQueryStatement query, ColumnSet schema, RowBuilder request, ColumnMap columns) {
		if (query.GetColumns() != null && !(query.IsAsteriskQuery())) {
			SqlCollection<SqlColumn> selected = query.GetColumns();
			for (int index = 0; index < selected.Size(); index++) {
				if (selected.Get(index) is SqlWildcardColumn) {
					return;
				}
				if (!selected.Get(index).GetColumnName().ToLower().Equals(HBaseConnectorBase.RowKeyName)) {
				string name = selected.Get(index).GetColumnName();
					string sourceField = "";
						if (schema != null && schema.Exists(name)) {
							name = schema.GetColumn(selected.Get(index).GetColumnName()).GetColumnName();
							sourceField = schema.GetColumnAttribute(selected.Get(index).GetColumnName(), "other:sourcefield");
						}

					if (!ValueHelper.IsEmpty(sourceField) && !columns.ContainsKey(sourceField))

					{
						columns.Put(sourceField, name);
					} else if (ValueHelper.IsEmpty(sourceField) && !columns.ContainsKey(name))

					{
						columns.Put(name, name);
					}
				}
			}

			if (!ValueHelper.IsEmpty(request.GetProperty(""))) {
				string[] names = new string[columns.Count()];
				ColumnEnumerator enumerator = columns.Keys();
				int count = 0;
				while (enumerator.HasMore()) {
					names[count] = (string) (enumerator.Next());
					count++;
				}

				names = ValueHelper.Sort(names);
				foreach (string column in names) {
					request.AddProperty("columns", column);
				}
			} else {
				ColumnEnumerator enumerator = columns.Keys();
				while (enumerator.HasMore()) {
					request.AddProperty("columns", (string) (enumerator.Next()));
				}
			}
		}
	}

	// Gets the filter for the WHERE criteria of the statement.
	public FilterBase BuildFilter(SqlStatement statement, QueryParameterCollection parameters, ColumnSet schema, ColumnMap columns) {
		return BuildFilterExpression(statement.GetCriteria(), false, parameters, schema, columns, null, false);
	}

	public FilterBase BuildFilterExpression(SqlExpression expression, bool negate, QueryParameterCollection parameters, ColumnSet schema, ColumnMap columns, ColumnMap values, bool validate) {
		if (expression == null) {
			return null;
		}

		if (expression is SqlConditionNot) {
			negate = true;
			expression = ((SqlConditionNot) expression).GetCondition();
		}

		if (expression is SqlCondition) {
			SqlCondition condition = (SqlCondition) expression;
      FilterBase leftFilter = BuildFilterExpression(condition.GetLeft(), negate, parameters, schema, columns, values, validate);
      SqlExpression leftCriteria = condition.GetLeft();
      while (leftCriteria is SqlCondition || leftCriteria is SqlConditionNot) {
        leftCriteria = leftCriteria is SqlCondition ? ((SqlCondition)leftCriteria).GetRight() : ((SqlConditionNot)leftCriteria).GetCondition();
      }

			string leftName = "";
      if (((SqlCriteria)leftCriteria).GetLeft() is SqlColumn) {
        leftName = ((SqlCriteria)leftCriteria).GetResolvedLeftName();
      } else if (((SqlCriteria)leftCriteria).GetRight() is SqlColumn) {
        leftName = ((SqlCriteria)leftCriteria).GetResolvedRightName();
      }

      SqlExpression rightCriteria = condition.GetRight();
      while (rightCriteria is SqlCondition || rightCriteria is SqlConditionNot) {
        rightCriteria = rightCriteria is SqlCondition ? ((SqlCondition)rightCriteria).GetLeft() : ((SqlConditionNot)rightCriteria).GetCondition();
      }

			string rightName = "";
      if (((SqlCriteria)rightCriteria).GetLeft() is SqlColumn) {
        rightName = ((SqlCriteria)rightCriteria).GetResolvedLeftName();
      } else if (((SqlCriteria)rightCriteria).GetRight() is SqlColumn) {
        rightName = ((SqlCriteria)rightCriteria).GetResolvedRightName();
      }

			FilterList filterList = new FilterList();
			switch (condition.GetLogicOp()) {
				case EvdeFen.Sql.SqlLogicalOperator.And: {
					if (validate) {
            if (rightName.Length > 0 && leftName.ToLower().Equals(rightName.ToLower()))
						{
              string leftOp = ((SqlCriteria)leftCriteria).GetOperatorAsString();
              string rightOp = ((SqlCriteria)rightCriteria).GetOperatorAsString();
							if (leftOp.Equals(rightOp) || leftOp.Equals("=") || rightOp.Equals("=")) {
								throw new HBaseException("ApacheHBaseAttributeBuilder", "Invalid use of AND operator.  An AND cannot be performed on the same column using the specified operators: " + leftName + " AND " + rightName);
							}
						}
					}

					filterList.SetOperator(negate ? 1 : 0);
				}
				break;
				case EvdeFen.Sql.SqlLogicalOperator.Or: {
					if (validate) {
						if (!(leftName.ToLower().Equals(rightName.ToLower()))) {
							throw new HBaseException("ApacheHBaseAttributeBuilder", "Invalid use of OR operator.  An OR cannot be performed on different columns: " + leftName + " OR " + rightName);
						}
					}

					filterList.SetOperator(negate ? 0 : 1);
				}
				break;
				default: {
					throw new HBaseException("ApacheHBaseAttributeBuilder", "Invalid logical operator.  Only the AND and OR operators are supported.");
				}
			}

			filterList.AddFilter(leftFilter);
			FilterBase rightFilter = BuildFilterExpression(condition.GetRight(), negate, parameters, schema, columns, values, validate);
			filterList.AddFilter(rightFilter);
			return filterList;
		}

		if (expression is SqlCriteria) {
			SqlCriteria criteria = (SqlCriteria) expression;

			SqlColumn column;
			SqlExpression valueExpression;
			if (criteria.GetLeft() is SqlColumn) {
				column = (SqlColumn) criteria.GetLeft();
				valueExpression = criteria.GetRight();
			} else if (criteria.GetRight() is SqlColumn) {
				column = (SqlColumn) criteria.GetRight();
				valueExpression = criteria.GetLeft();
			} else {
				return null;
			}

			string columnName = column.GetColumnName();

			string sourceField = columnName;
			int dataType = DataType.STRING;
			int subType = 0;
			if (schema != null && schema.Exists(columnName)) {
				columnName = schema.GetColumn(columnName).GetColumnName();
				sourceField = ValueHelper.GetString(schema.GetColumnAttribute(columnName, "other:sourcefield"), columnName);
				dataType = schema.GetSchemaType(columnName);
        subType = schema.GetTextFormat(columnName);
			} else {
				if (schema != null) {
					throw new HBaseException("ApacheHBaseAttributeBuilder", "'" + columnName + "' is not a valid column.");
				}
			}
			columnName = columnName.ToLower();

      string op = criteria.GetOperatorAsString();
			if (op.ToUpper().Equals("IN")) {
				op = negate ? "!=" : "=";
			} else if (op.ToUpper().Equals("NOT IN")) {
				op = "!=";
				negate = true;
			} else if (negate) {
				op = GetOppositeOperator(op);
			}

			string value = "";
			if (valueExpression is SqlExpressionList) {
				SqlExpressionList list = (SqlExpressionList) valueExpression;
        XmlBuilder joined = new XmlBuilder();
        FilterBase filter = null;
				FilterList filterList = null;
				if (list.GetExprList().Length > 1) {
					filterList = new FilterList();
					if (negate) {
						filterList.SetOperator(0);
					} else {
						filterList.SetOperator(1);
					}
				}

				for (int index = 0; index < list.GetExprList().Length; index++) {
					SqlValue sqlValue;
					try {
					  sqlValue = list.GetExprList()[index].Evaluate();
					} catch(System.Exception ex) {
						throw new HBaseException("ApacheHBaseAttributeBuilder", ValueHelper.GetMessage(ex));
					}

					value = OperationBase.EvaluateExpression(dataType, sqlValue, subType, this.connection);
					filter = CreateFilter(expression, columnName, sourceField, value, op, negate, columns);
					if (filterList != null) {
						filterList.AddFilter(filter);
					}

					if (value == null) {
						continue;
					}

					if (joined.Length() > 0) {
						joined.Append(",");
					}

					joined.Append(value.Trim());
				}

				AppendColumnValue(values, columnName, joined.ToString());
				if (filterList != null) {
					return filterList;
				} else {
					return filter;
				}
			} else {
				try {
          if (valueExpression is SqlValueExpression && ((SqlValueExpression)valueExpression).IsParameter())
          {
            if (((SqlValueExpression)valueExpression).GetParameterValue() != null)
            {
              value = ((SqlValueExpression)valueExpression).GetParameterValueAsString();
            }
            else
            {
              for (int index = 0; index < parameters.Size(); index++)
              {
                if (parameters.Get(index).GetName().Equals(((SqlValueExpression)valueExpression).GetParameterName()))
                {
                  value = parameters.Get(index).GetValueAsString();
                  break;
                }
                else if (((SqlValueExpression)valueExpression).GetParameterName().IndexOf('@') == 0 && parameters.Get(index).GetName().Equals(((SqlValueExpression)valueExpression).GetParameterName().Substring(1)))
                {
                  value = parameters.Get(index).GetValueAsString();
                  break;
                }
              }
            }
          }
          else
					{
            value = OperationBase.EvaluateExpression(dataType, valueExpression.Evaluate(), subType, this.connection);
					}

					AppendColumnValue(values, columnName, value);
					return CreateFilter(expression, columnName, sourceField, value, op, negate, columns);
				} catch(System.Exception ex) {
					throw new HBaseException("ApacheHBaseAttributeBuilder", ValueHelper.GetMessage(ex));
				}
			}
		}

		return null;
	}

	// Builds filters.
	private FilterBase CreateFilter(SqlExpression expression, string columnName, string sourceField, string value, string op, bool negate, ColumnMap columns) {
		if (value == null) {
			if (this.evaluationResult != null) {
				this.evaluationResult.ResultInfo = EvdeFen.Sql.ResultInfo.Partial;
				this.evaluationResult.AddUnsupportedElement(expression);
			}

			return null;
		}

		if (StringHelper.EqualsIgnoreCase(columnName, HBaseConnectorBase.RowKeyName)) {
			// The server cannot negate a LIKE pattern as NOT LIKE does, so a negated pattern is applied locally.
			if (value.IndexOf('%') >= 0 && (negate || op.StartsWith("NOT"))) {
				if (this.evaluationResult != null) {
					this.evaluationResult.AddUnsupportedElement(expression);
				}

				return null;
			}

			if (value.StartsWith("%")) {
				if (this.evaluationResult != null && (!(value.EndsWith("%")))) {
					this.evaluationResult.ResultInfo = EvdeFen.Sql.ResultInfo.Partial;
					this.evaluationResult.AddUnsupportedElement(expression);
				}

				value = value.Replace("%", "");
				RowFilter rowFilter = new RowFilter(value);
				rowFilter.SetComparatorType("SubstringComparator");
				rowFilter.SetCompareOperator(negate ? GetOperatorToken("!=") : GetOperatorToken("="));
				return rowFilter;
			}

			if (value.EndsWith("%")) {
				return new PrefixFilter(StringHelper.Substring(value, 0, value.Length - 1));
			}

			if (!(GetOperatorToken(op).Equals("NO_OP"))) {
				RowFilter rowFilter = new RowFilter(value);
				rowFilter.SetComparatorType("BinaryComparator");
				rowFilter.SetCompareOperator(GetOperatorToken(op));
				return rowFilter;
			}
		} else {
			if (columns != null && columns.Count() > 0 && (!(columns.ContainsKey(columnName)))) {
				columns.Put(columnName, null);
			}

			if (value.IndexOf('%') >= 0) {
				// The server's substring match is looser than LIKE, so the pattern is also applied
				// locally; a negated substring match would drop rows NOT LIKE keeps, so none is sent.
				if (this.evaluationResult != null) {
					this.evaluationResult.AddUnsupportedElement(expression);
				}
				if (negate || op.StartsWith("NOT")) {
					return null;
				}
				value = value.Replace("%", "");
				SingleColumnValueFilter columnFilter = new SingleColumnValueFilter();
				columnFilter.SetColumn(sourceField);
				columnFilter.SetCompareOpName(negate ? GetOperatorToken("!=") : GetOperatorToken("="));
				columnFilter.SetIfMissingFlag(true);
				columnFilter.SetComparatorNameValue("SubstringComparator");
				columnFilter.SetFilterValue(value);
				return columnFilter;
			}

			if (!(GetOperatorToken(op).Equals("NO_OP"))) {
				SingleColumnValueFilter columnFilter = new SingleColumnValueFilter();
				columnFilter.SetColumn(sourceField);
				columnFilter.SetCompareOpName(GetOperatorToken(op));
				columnFilter.SetIfMissingFlag(true);
				columnFilter.SetComparatorNameValue("BinaryComparator");
				columnFilter.SetFilterValue(value);
				return columnFilter;
			}
		}

		return null;
	}

	// Stores column values.
	private void AppendColumnValue(ColumnMap values, string columnName, string value) {
		if (values != null && value != null) {
			string key = columnName;
			if (values.ContainsKey(key)) {
				string existing = (string) (values.Get(key));
				values.Remove(key);
				values.Put(key, existing + "," + value);
			} else {
				values.Put(key, value);
			}
		}
	}

	// Retrieve operator token.
	private string GetOperatorToken(string op) {
		if (op.Equals("=")) {
			return "EQUAL";
		}

		if (op.Equals(">")) {
			return "GREATER";
		}

		if (op.Equals(">=")) {
			return "GREATER_OR_EQUAL";
		}

		if (op.Equals("<")) {
			return "LESS";
		}

		if (op.Equals("<=")) {
			return "LESS_OR_EQUAL";
		}

		if (op.Equals("!=")) {
			return "NOT_EQUAL";
		}

		return "NO_OP";
	}

	// The operator that a NOT turns the given one into.
	private static string GetOppositeOperator(string op) {
		string[] pairs = { "=", "!=", "<", ">=", ">", "<=", "LIKE", "NOT LIKE" };
		int index = Array.IndexOf(pairs, op.ToUpper());
		return index < 0 ? op : pairs[index ^ 1];
	}

	// Connection instance.
	private HBaseConnection connection = null;

	// Query evaluation result instance.
	private EvaluationResult evaluationResult = null;
}

}
