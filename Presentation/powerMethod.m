function [ limitSuperMatrix, unitSuperMatrix, count ] = powerMethod( initSuperMatrix, p )
%POWERMETHOD Limit supermatrix by successive powers.
%   unitSuperMatrix is initSuperMatrix with each column scaled to sum to 1 (an all-zero column
%   stays zero). limitSuperMatrix is unitSuperMatrix raised to successive powers until two
%   successive powers agree, or until p steps; count is the number of steps taken.
columnSums = sum(initSuperMatrix, 1);
columnSums(columnSums == 0) = 1;
unitSuperMatrix = initSuperMatrix ./ repmat(columnSums, size(initSuperMatrix, 1), 1);
limitSuperMatrix = unitSuperMatrix;
count = 0;
while count < p
    nextPower = limitSuperMatrix * unitSuperMatrix;
    count = count + 1;
    converged = max(abs(nextPower(:) - limitSuperMatrix(:))) < 1e-10;
    limitSuperMatrix = nextPower;
    if converged
        break;
    end
end
end
