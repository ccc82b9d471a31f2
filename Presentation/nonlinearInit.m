function [ w, x, fval ] = nonlinearInit( algorithm, n, iterationCount, l, m, u )
%NONLINEARINIT Fuzzy preference programming on n-by-n lower, middle and upper comparison matrices.
%   Maximises lambda subject to (m_ij - l_ij)*lambda*w_j - w_i + l_ij*w_j <= 0 and
%   (u_ij - m_ij)*lambda*w_j + w_i - u_ij*w_j <= 0 for every i < j, the weights summing to 1 and
%   none negative. x holds the weights, then lambda; w is the 1-by-n row of weights and fval the
%   objective value (-lambda). The search starts from equal weights and a lambda low enough for
%   every constraint whose lambda term is not zero to hold.
lambda0 = 0;
for i = 1:n - 1
    for j = i + 1:n
        if m(i, j) > l(i, j)
            lambda0 = min(lambda0, (1 - l(i, j)) / (m(i, j) - l(i, j)) - 1);
        end
        if u(i, j) > m(i, j)
            lambda0 = min(lambda0, (u(i, j) - 1) / (u(i, j) - m(i, j)) - 1);
        end
    end
end
x0 = [ones(n, 1) / n; lambda0];
objective = @(x) -x(end);
constraints = @(x) preferenceConstraints(x, n, l, m, u);
lower = [zeros(n, 1); -Inf];
upper = [ones(n, 1); Inf];
try
    options = optimset('Algorithm', algorithm, 'MaxIter', iterationCount, 'Display', 'off');
    [x, fval] = fmincon(objective, x0, [], [], [ones(1, n), 0], 1, lower, upper, constraints, options);
catch
    % Where the named algorithm stops without a solution (GNU Octave runs 'sqp' as a feasible-path
    % method), the active-set method solves the same problem.
    options = optimset('Algorithm', 'active-set', 'MaxIter', iterationCount, 'Display', 'off');
    [x, fval] = fmincon(objective, x0, [], [], [ones(1, n), 0], 1, lower, upper, constraints, options);
end
w = x(1:n)';
end

function [ c, ceq ] = preferenceConstraints( x, n, l, m, u )
lambda = x(end);
c = [];
for i = 1:n - 1
    for j = i + 1:n
        c(end + 1) = (m(i, j) - l(i, j)) * lambda * x(j) - x(i) + l(i, j) * x(j);
        c(end + 1) = (u(i, j) - m(i, j)) * lambda * x(j) + x(i) - u(i, j) * x(j);
    end
end
ceq = [];
end
