namespace MyEval 
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;

	/// <summary>
	/// Converts infix text to postfix with an operator stack, then evaluates the postfix with a
	/// number stack. Only + - * / and parentheses exist; there is no unary minus.
	/// </summary>
	class CEval
	{
		public static decimal Eval(string expression)
		{
			string pfExp = "";
			// Each input character is pushed at most once, so the input length bounds the stack.
			char[] cStack = new char[expression.Length];    // Stack for chars
			int cTop = -1;                             // Top of character stack  
			for( int i = 0; i < expression.Length; i++ )
			{
				char ch = expression[i];
				switch( ch )
				{
					// white space
					case ' ':
					case '\t':
					case '\n':
					case '\r':
						break;
					// high priority ops
					case '*':
					case '/':
						// Stops at + - or '(' so only other * and / are popped; equal precedence
						// is left-associative, e.g. "8/4/2" gives 1.
						while( cTop >= 0 )
						{
							char sc = cStack[cTop--];
							if( sc == '(' )
							{
								cStack[++cTop] = sc;
								break;
							}
							else if( sc == '+' || sc == '-' )
							{
								cStack[++cTop] = sc;
								break;
							}
							else
							{
								pfExp += sc;
							}
						}
						cStack[++cTop] = ch;
						// Popped operators are appended with no space, so this space separates
						// adjacent operands. For example "1+2*3" becomes "1 2 3*+", which
						// evaluates to 7.
						pfExp += " ";
						break;
					// low priority ops
					case '+':
					case '-':
						// + and - pop everything down to '(' because nothing ranks lower.
						while( cTop >= 0 )
						{
							char sc = cStack[cTop--];
							if( sc == '(' )
							{
								cStack[++cTop] = sc;
								break;
							}
							else
							{
								pfExp += sc;
							}
						}
						cStack[++cTop] = ch;
						pfExp += " ";
						break;
					// left parenthesis
					case '(':
						cStack[++cTop] = ch;
						pfExp += " ";
						break;
					// right parenthesis
					case ')':
						// An unmatched ')' empties the whole stack.
						while( cTop >= 0 )
						{
							char sc = cStack[cTop--];
							if( sc == '(' )
							{
								break;
							}
							else
							{
								pfExp += sc;
							}
						}
						pfExp += " ";
						break;

					// operands
					default:
						// Any other character is copied, but the evaluator keeps only digits and
						// '.', so "1a2" reads as 12. A leftover '(' is skipped the same way.
						pfExp += ch;
						break;
				}
			}
			while( cTop >= 0 )
			{
				pfExp += cStack[cTop--];
			}


			/***************************/
			// Parse Polish Expression
			decimal[] iStack = new decimal[pfExp.Length];    // Stack for numbers     
			cTop = -1;                             // Top of number stack

			string strNum = "";
			for( int c = 0; c < pfExp.Length; c++ )    // Loop till end of expression
			{
				char cSymbol = pfExp[c];
				// number
				if( cSymbol >= '0' && cSymbol <= '9' || cSymbol == '.' )
				{
					strNum += cSymbol;
				}
				// operator is number splitter
				else if( cSymbol == ' ' )
				{
					if( strNum != "" )
					{
						// The point is the decimal separator whatever the current culture, since only
						// digits and '.' reach here.
						iStack[++cTop] = Convert.ToDecimal( strNum, CultureInfo.InvariantCulture );
						strNum = "";
					}
				}
				// operator
				else if( cSymbol == '+' || cSymbol == '-' || cSymbol == '*' || cSymbol == '/' )
				{
					if( strNum != "" )
					{
						iStack[++cTop] = Convert.ToDecimal( strNum, CultureInfo.InvariantCulture );
						strNum = "";
					}
					decimal iOperand2, iOperand1, iAnswer;
					// Fewer than two operands, as in "-5" or "3*", indexes below zero and throws.
					// Division by zero throws as well.
					iOperand2 = iStack[cTop--];  // pop 2nd operand off top
					iOperand1 = iStack[cTop--];  // pop 1st operand off top
					switch( cSymbol ) {
						case '+':
							iAnswer = iOperand1 + iOperand2;
							break;
						case '-':
							iAnswer = iOperand1 - iOperand2;
							break;
						case '*':
							iAnswer = iOperand1 * iOperand2;
							break;
						case '/':
							iAnswer = iOperand1 / iOperand2;
							break;
						default:
							iAnswer = 0;
							break;
					}
					iStack[++cTop] = iAnswer;    // push result
				}
			}

			// End of expression reached, print result if valid
			if( strNum != "" ) {
				iStack[++cTop] = Convert.ToDecimal( strNum, CultureInfo.InvariantCulture );
				strNum = "";
			}
			// Empty or blank input leaves the stack empty, so this read throws.
			return iStack[cTop];
		}
	}
}
